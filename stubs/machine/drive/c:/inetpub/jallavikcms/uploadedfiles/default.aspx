<html><body>uploadedfiles</body></html>
