#!/usr/bin/env python3
# Stand-in for the entitlement server (EMS) that telsaliaems calls.
# It holds no entitlements: every GET /ems/api/v5/entitlements/eId=ID is answered with HTTP 200
# and an errorResponse naming that ID, the body telsaliaems turns into a SentinelEmsException.
# HTTPS on 127.0.0.1 only. Usage: ems_server.py PORT CERT KEY
import json
import ssl
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote

PREFIX = "/ems/api/v5/entitlements/eId="
NOT_FOUND = 404


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if not self.path.startswith(PREFIX):
            self.send_error(NOT_FOUND)
            return
        eid = unquote(self.path[len(PREFIX):])
        body = json.dumps({"errorResponse": {
            "errorCode": NOT_FOUND,
            "description": "Entitlement not found: eId=%s" % eid,
            "developerMessage": "No entitlement is held by this server."}}).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    port, cert, key = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert, key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
