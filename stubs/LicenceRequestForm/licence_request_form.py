#!/usr/bin/env python3
"""Stand-in for the licence vendor's request web form (POST /asp/mail.asp), which can't be reached here.

The licence wizard (001_FenbeFen, page "Lizenzanforderung übermitteln", channel Internet) posts its
request to the address in FenbeFen.exe.config (setting WebformularUrl, 127.0.0.1:8765 by default).
This form answers as a vendor's form that refuses would: it takes the request, checks that the
fields the vendor needs are there, and answers with an HTML page that names the request and says
that no licence is issued. It issues no licence and no key. Missing fields give 400, other paths
404 (the wizard then names the form's address). Received requests are printed to stdout.

    python3 stubs/LicenceRequestForm/licence_request_form.py [port]
"""
import html
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

PATH = "/asp/mail.asp"
NEEDED = ["Produktwahl", "Lizenznummer", "Installationscode", "TypDesCodes", "Name", "E_Mail", "Telefon"]


class LicenceRequestForm(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path.split("?")[0] != PATH:
            self.answer(404, "Nicht gefunden", "<p>Dieses Formular gibt es nicht.</p>")
            return
        length = int(self.headers.get("Content-Length") or 0)
        fields = {k: v[0] for k, v in parse_qs(self.rfile.read(length).decode("utf-8")).items()}
        missing = [name for name in NEEDED if not fields.get(name, "").strip()]
        if missing:
            self.answer(400, "Anforderung unvollständig",
                        "<p>Es fehlen: %s</p>" % html.escape(", ".join(missing)))
            return
        print("Lizenzanforderung: " + "; ".join("%s=%s" % kv for kv in sorted(fields.items())), flush=True)
        rows = "".join("<tr><td>%s</td><td>%s</td></tr>" % (html.escape(n), html.escape(fields[n])) for n in NEEDED)
        self.answer(200, "Lizenzanforderung abgelehnt",
                    "<p>Ihre Lizenzanforderung ist eingegangen:</p><table>%s</table>"
                    "<p>Eine Lizenz wird für diese Anforderung nicht ausgestellt.</p>" % rows)

    def answer(self, status, title, body):
        page = ("<html><head><meta charset=\"utf-8\"><title>%s</title></head>"
                "<body><h1>%s</h1>%s</body></html>" % (title, title, body)).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(page)))
        self.end_headers()
        self.wfile.write(page)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    print("Licence request form stand-in on http://127.0.0.1:%d%s" % (port, PATH), flush=True)
    HTTPServer(("127.0.0.1", port), LicenceRequestForm).serve_forever()
