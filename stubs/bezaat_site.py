# Stand-in for the classifieds site, whose server can't be reached here: a few ads and sellers of its own.
# Usage: python3 stubs/bezaat_site.py PORT
import json, sys
from http.server import HTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlparse, parse_qs

ADS = [(1, "Red car", 1), (2, "Blue Car", 2), (3, "Old car", 3), (4, "Car seat", 1), (5, "House", 2)]
USERS = {"1": ("Ali", "0791111111"), "2": ("Sara", "0792222222"), "3": ("Omar", None)}


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        uid = url.path[len("/users/"):]
        if url.path == "/search":
            word, page = query.get("q", [""])[0].lower(), int(query["page"][0])
            found = [{"Id": i, "Title": t, "Url": "/ads/%d" % i, "UserId": u} for i, t, u in ADS if word in t.lower()]
            body = found[3 * page - 3:3 * page]
        elif url.path.startswith("/users/") and uid in USERS:
            name, phone = USERS[uid]
            body = {"data": {"id": int(uid), "name": name, "phone": phone, "has_phone": phone is not None}}
        else:
            return self.send_error(404)
        data = json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Site).serve_forever()
