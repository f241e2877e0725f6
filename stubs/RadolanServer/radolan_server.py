#!/usr/bin/env python3
"""Stand-in for the weather service's RADOLAN open-data download server (not that server).

The download service (006_RadolanDownloadService) fetches hourly RADOLAN RW files from two addresses that
beldaza.xml names: Radolan/UrlHistoric, where the past years lie as one tar archive a month, and
Radolan/UrlRecent, where the recent hours lie as one gzip file an hour. This stand-in serves a folder laid
out the same way over HTTP on 127.0.0.1; Python's http.server does the serving:

    FOLDER/historical/bin/<yyyy>/RW<yyyyMM>.tar.gz                (UrlHistoric = http://127.0.0.1:PORT/historical/bin)
    FOLDER/recent/bin/raa01-rw_10000-<yyMMddHH>50-dwd---bin.gz    (UrlRecent   = http://127.0.0.1:PORT/recent/bin)

A file that the folder doesn't hold gets 404, as on the real server. Port 0 takes a free port; the port
that is bound is printed as the first line on stdout, and each request is logged to stderr.

usage: python3 stubs/RadolanServer/radolan_server.py FOLDER [PORT]      (PORT defaults to 8000)
"""
import functools
import http.server
import sys


def main():
    if len(sys.argv) not in (2, 3):
        sys.exit(__doc__.strip().splitlines()[-1])
    handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=sys.argv[1])
    port = int(sys.argv[2]) if len(sys.argv) == 3 else 8000
    with http.server.ThreadingHTTPServer(("127.0.0.1", port), handler) as server:
        print(server.server_address[1], flush=True)
        try:
            server.serve_forever()
        except KeyboardInterrupt:
            pass


if __name__ == "__main__":
    main()
