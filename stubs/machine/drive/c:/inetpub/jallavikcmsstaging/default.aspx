<html><body>Staging</body></html>
