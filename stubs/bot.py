# Stand-in for the admin bot, another server (a browser that visits links as the site's admin): takes
# POST /visit with the JSON that ContactPage sends, answers at once, then visits the URL with a plain GET.
import json
import os
import threading
import urllib.error
import urllib.request
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def visit(url):
    try:
        status = urllib.request.urlopen(url, timeout=30).status
    except urllib.error.HTTPError as error:
        status = error.code
    except Exception as error:
        status = error
    print("visited", url, status)


class Bot(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path != "/visit":
            self.send_error(404)
            return
        url = json.loads(self.rfile.read(int(self.headers["Content-Length"])))["Url"]
        print("visit", url)
        self.send_response(200)
        self.end_headers()
        threading.Thread(target=visit, args=(url,)).start()


host, port = os.environ["BOT_ENDPOINT"].rsplit(":", 1)
ThreadingHTTPServer((host, int(port)), Bot).serve_forever()
