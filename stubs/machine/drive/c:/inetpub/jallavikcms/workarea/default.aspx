<html><body>workarea</body></html>
