#!/usr/bin/env python3
# Stand-in for the vendor's web server that WebApi calls: its four pages on 127.0.0.1, port from the command line.
# CheckReg.asp stands in for a licence server and always refuses.
import collections
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PRICE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "price.txt")
LOG_KEYS = ("func", "error", "OSVersion", "productCode", "Version", "isReg", "mCode")
tries = collections.Counter()
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        if url.path == "/VideoConverterStatusApi.asp":
            print("log " + " ".join("%s=%s" % (k, query[k]) for k in LOG_KEYS if k in query), flush=True)
            body = b""
        elif url.path == "/VideoConverterGetPrice.asp":
            with open(PRICE, encoding="utf-8") as f:
                body = f.read().encode("gb2312")
        elif url.path == "/CheckReg.asp":
            body = b"False"
        elif url.path == "/VideoConvertCheckTryNumApi.asp":
            with lock:
                key = (query.get("productCode"), query.get("mCode"))
                tries[key] += 1
                body = str(tries[key]).encode("gb2312")
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("vendor_site listening on port %d" % server.server_port, flush=True)
server.serve_forever()
