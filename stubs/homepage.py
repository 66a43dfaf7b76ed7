#!/usr/bin/env python3
# Stand-in for the PhotoResizer homepage's version service
# (Constants.Homepage + "?version=check"), whose web site can't be had here.
# It answers a GET of /photoresizer.aspx?version=check with the newest version
# it was started with, as plain text, and anything else with 404.
#   python3 stubs/homepage.py NEWEST_VERSION [PORT]
#   http_proxy=http://127.0.0.1:PORT mono src/bin/Debug/net48/PhotoResizer.exe
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != "/photoresizer.aspx" or parse_qs(url.query).get("version") != ["check"]:
            self.send_error(404)
            return
        body = sys.argv[1].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8080
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
