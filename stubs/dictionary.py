# Stand-in for the online dictionary that Word.getMean asks: GET /?word=W answers W's meaning
# as UTF-8 text from dictionary.txt beside this file, or 404 with an empty body for an unknown word.
# Usage: python3 stubs/dictionary.py [port]   (port 8765 unless one is given)
import http.server, os, sys, urllib.parse

here = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(here, "dictionary.txt"), encoding="utf-8") as f:
    means = dict(line.rstrip("\n").split("\t", 1) for line in f if "\t" in line)


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        word = urllib.parse.parse_qs(urllib.parse.urlparse(self.path).query).get("word", [""])[0]
        body = means.get(word, "").encode("utf-8")
        self.send_response(200 if word in means else 404)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
