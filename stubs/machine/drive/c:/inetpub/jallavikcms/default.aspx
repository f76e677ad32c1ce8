<html><body>Jallavik CMS</body></html>
