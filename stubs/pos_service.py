#!/usr/bin/env python3
"""Stand-in of the POS service that SPos calls (the real server can't be had here): GetServerTime,
Login against users.txt (code,password,name) and the files below its folder. Prints its port once it
listens. Usage: python3 pos_service.py [host:port], by default 127.0.0.1:8090."""
import datetime
import functools
import http.server
import os
import sys
import urllib.parse

FOLDER = os.path.dirname(os.path.abspath(__file__))


def login(user_code, password):
    with open(os.path.join(FOLDER, "users.txt"), encoding="utf-8") as users:
        for line in users:
            fields = line.strip().split(",")
            if len(fields) == 3 and fields[0] == user_code and fields[1] == password:
                return fields[0] + "\t" + fields[2]
    return ""


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        query = dict(urllib.parse.parse_qsl(url.query))
        if url.path == "/GetServerTime":
            self.answer(datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S"))
        elif url.path == "/Login":
            self.answer(login(query.get("userCode", ""), query.get("password", "")))
        else:
            super().do_GET()

    def answer(self, text):
        self.send_response(200)
        self.end_headers()
        self.wfile.write(text.encode("utf-8"))


host, _, port = (sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1:8090").partition(":")
server = http.server.ThreadingHTTPServer((host, int(port)), functools.partial(Handler, directory=FOLDER))
print(server.server_address[1], flush=True)
server.serve_forever()
