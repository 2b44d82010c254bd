# Stand-in for the publisher's more-games web service, answering proxy requests for any host.
# gameapi.php and iosgameapi.php give the list of the group that groupId names, from <group>.txt
# beside this file (one "name|link|image link" record a line), records joined by '#'; an unknown
# group gives 404. Any other path serves the file of that name from this folder.
# Usage: python3 server.py PORT
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        name = os.path.basename(url.path)
        if name in ("gameapi.php", "iosgameapi.php"):
            group = parse_qs(url.query).get("groupId", [""])[0]
            name = os.path.basename(group) + ".txt"
        path = os.path.join(HERE, name)
        if not name or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            body = f.read()
        if name.endswith(".txt"):
            body = b"#".join(line.strip() for line in body.splitlines() if line.strip())
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
