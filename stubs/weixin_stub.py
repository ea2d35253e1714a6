#!/usr/bin/env python3
"""Stand-in for the two outside services that the site calls (WebXinLib.Utils.WeiXinUtil), on 127.0.0.1:
the WeChat API (access token, custom menu creation) and the map geocoder (an address for a latitude and
longitude). It is not WeChat and not a map service: it issues tokens only for the app id:secret pairs it
is started with, checks the token and the menu JSON, prints the menu it accepted, and answers a location
with the nearest of a few places it holds.
Usage: python3 weixin_stub.py PORT APPID:SECRET [APPID:SECRET ...]"""
import json, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape

APPS = dict(pair.split(":", 1) for pair in sys.argv[2:])
TOKENS = set()
PLACES = [
    ("北京市东城区天安门广场", 39.9055, 116.3976),
    ("上海市黄浦区中山东一路外滩", 31.2400, 121.4905),
    ("广东省广州市海珠区广州塔", 23.1066, 113.3245),
    ("广东省深圳市福田区市民中心", 22.5431, 114.0579),
    ("浙江省杭州市西湖区西湖风景名胜区", 30.2431, 120.1500),
]


def error(code, msg):
    return {"errcode": code, "errmsg": msg}


def token(q):
    appid, secret = q.get("appid", ""), q.get("secret", "")
    if appid not in APPS:
        return error(40013, "invalid appid")
    if APPS[appid] != secret:
        return error(40125, "invalid appsecret")
    t = secrets.token_hex(16)
    TOKENS.add(t)
    return {"access_token": t, "expires_in": 7200}


def menu_create(q, body):
    if q.get("access_token") not in TOKENS:
        return error(40001, "invalid credential, access_token is invalid or not latest")
    try:
        menu = json.loads(body)
    except ValueError:
        return error(47001, "data format error")
    if not isinstance(menu, dict) or not isinstance(menu.get("button"), list) or not menu["button"]:
        return error(40016, "invalid button size")
    print("menu created: " + json.dumps(menu, ensure_ascii=False), flush=True)
    return error(0, "ok")


def geocode(q):
    lat, lng = (float(v) for v in q.get("latlng", "").split(","))
    name = min(PLACES, key=lambda p: (p[1] - lat) ** 2 + (p[2] - lng) ** 2)[0]
    return ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><GeocodeResponse><status>OK</status><result>"
            "<formatted_address>" + escape(name) + "</formatted_address></result></GeocodeResponse>")


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, ctype="application/json"):
        data = (body if isinstance(body, str) else json.dumps(body, ensure_ascii=False)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", ctype + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self, body=None):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/cgi-bin/token" and body is None:
            return self.answer(token(q))
        if url.path == "/cgi-bin/menu/create" and body is not None:
            return self.answer(menu_create(q, body))
        if url.path == "/maps/api/geocode/xml" and body is None:
            try:
                return self.answer(geocode(q), "text/xml")
            except ValueError:
                return self.answer("<GeocodeResponse><status>INVALID_REQUEST</status></GeocodeResponse>", "text/xml")
        self.send_error(404)

    def do_GET(self):
        self.route()

    def do_POST(self):
        self.route(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
