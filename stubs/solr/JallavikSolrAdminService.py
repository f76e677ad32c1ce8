#!/usr/bin/env python3
# Stand-in for the Solr admin service's Solr Query Service (a WCF service page on port 7600).
# It serves /SolrQueryService/SolrQueryService.svc on 127.0.0.1:7600 with the text of the service
# page, src/Resources/SolrQueryServiceCompare.txt.
# While it runs, the "Jallavik Solr Admin Service 2.0" of the example machine counts as running.
import html, os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PAGE_PATH = '/SolrQueryService/SolrQueryService.svc'
TEXT_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'src', 'Resources', 'SolrQueryServiceCompare.txt')


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split('?')[0].lower() != PAGE_PATH.lower():
            self.send_error(404)
            return
        with open(TEXT_FILE, encoding='utf-8') as f:
            text = html.escape(f.read(), quote=False)
        body = ('<html><head><title>SolrQueryService Service</title></head><body><pre>%s</pre></body></html>' % text).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=UTF-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(('127.0.0.1', 7600), Handler).serve_forever()
