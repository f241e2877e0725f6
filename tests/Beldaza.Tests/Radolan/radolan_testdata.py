#!/usr/bin/env python3
"""Makes small RADOLAN test data for the download service (006): RW files, the server's folder, mapping files.

  radolan_testdata.py server FOLDER HOURS [--missing HOURS] [--clutter HOURS]
      the folder that stubs/RadolanServer/radolan_server.py serves: each hour both as the recent hourly file
      recent/bin/raa01-rw_10000-<yyMMddHH>50-dwd---bin.gz and as a member of its month's archive
      historical/bin/<yyyy>/RW<yyyyMM>.tar.gz; --missing hours are left out of both
  radolan_testdata.py raw RAWDIR HOURS [--clutter HOURS]
      plain RW files where the service keeps them: RAWDIR/<yyyy>/<yyyy_MM_dd>/raa01-rw_10000-<yyMMddHH>50-dwd---bin
  radolan_testdata.py appdata APPDIR PORT RAWDIR RASTERDIR FIRST LAST [SERIES_FIRST_DAY SERIES_LAST_DAY START_HOUR]
      beldaza.xml (server on 127.0.0.1:PORT, period FIRST..LAST) and the three mapping files

HOURS: yyyy-mm-ddTHH or yyyy-mm-ddTHH/yyyy-mm-ddTHH (both ends included), several separated by commas; each
names the RW file of HH:50 (UTC). A grid has 4x4 cells; cell (col, row) holds (row*4 + col) tenths of a mm;
in a --clutter hour every cell carries the clutter flag. The raster mapping averages 2x2 cells into a 2x2
grid; the point sensors S1 and S2 lie on cells (1,2) and (3,0); the catchment EZG1 takes cells (0,0) and
(1,1) at weight 0.5.
"""
import datetime
import gzip
import io
import os
import struct
import sys
import tarfile

COLS = ROWS = 4


def hours(spec):
    result = []
    for part in filter(None, spec.split(",")):
        first, _, last = part.partition("/")
        t = datetime.datetime.strptime(first, "%Y-%m-%dT%H").replace(minute=50)
        end = datetime.datetime.strptime(last or first, "%Y-%m-%dT%H").replace(minute=50)
        while t <= end:
            result.append(t)
            t += datetime.timedelta(hours=1)
    return result


def rw_file(t, clutter):
    """One RW product as the service parses it: ASCII header up to byte 3, then little-endian uint16 cells."""
    data = b"".join(struct.pack("<H", (row * COLS + col) | (0x8000 if clutter else 0))
                    for row in range(ROWS) for col in range(COLS))
    tail = "VS 3SW   2.13.1PR E-01INT  60GP%4dx%4dMS 10<tst,xyz>" % (ROWS, COLS)
    size = 17 + 9 + len(tail) + 1 + len(data)
    header = "RW" + t.strftime("%d%H%M") + "10000" + t.strftime("%m%y") + "BY%7d" % size + tail
    return header.encode("ascii") + b"\x03" + data


def name(t):
    return "raa01-rw_10000-" + t.strftime("%y%m%d%H%M") + "-dwd---bin"


def options(args):
    found = {"--missing": [], "--clutter": []}
    while args and args[-2:-1] and args[-2] in found:
        found[args[-2]] = hours(args[-1])
        args = args[:-2]
    return args, found


def server(folder, spec, missing, clutter):
    recent = os.path.join(folder, "recent", "bin")
    historical = os.path.join(folder, "historical", "bin")
    os.makedirs(recent, exist_ok=True)
    os.makedirs(historical, exist_ok=True)
    months = {}
    for t in hours(spec):
        if t in missing:
            continue
        content = rw_file(t, t in clutter)
        with open(os.path.join(recent, name(t) + ".gz"), "wb") as f:
            f.write(gzip.compress(content))
        months.setdefault((t.year, t.month), []).append((name(t), content))
    for (year, month), members in months.items():
        os.makedirs(os.path.join(historical, str(year)), exist_ok=True)
        tar = io.BytesIO()
        with tarfile.open(fileobj=tar, mode="w", format=tarfile.USTAR_FORMAT) as archive:
            for member, content in members:
                info = tarfile.TarInfo(member)
                info.size = len(content)
                archive.addfile(info, io.BytesIO(content))
        with open(os.path.join(historical, str(year), "RW%d%02d.tar.gz" % (year, month)), "wb") as f:
            f.write(gzip.compress(tar.getvalue()))


def raw(rawdir, spec, clutter):
    for t in hours(spec):
        day = os.path.join(rawdir, t.strftime("%Y"), t.strftime("%Y_%m_%d"))
        os.makedirs(day, exist_ok=True)
        with open(os.path.join(day, name(t)), "wb") as f:
            f.write(rw_file(t, t in clutter))


def appdata(appdir, port, rawdir, rasterdir, first, last, series_first=None, series_last=None, start_hour="6"):
    first, last = hours(first)[0], hours(last)[0]
    series_first = datetime.datetime.strptime(series_first or first.strftime("%Y-%m-%d"), "%Y-%m-%d")
    series_last = datetime.datetime.strptime(series_last or last.strftime("%Y-%m-%d"), "%Y-%m-%d")
    os.makedirs(appdir, exist_ok=True)
    url = "http://127.0.0.1:%s" % port
    files = {
        "beldaza.xml": """<?xml version="1.0" encoding="utf-8"?>
<Beldaza xmlns="www.ixlavo.de/beldaza/2012/06">
  <Proxy><ProxySetting>NoProxy</ProxySetting><ProxyHost /><ProxyPort /><ProxyUsername /><ProxyPassword /></Proxy>
  <Historic><RasterPeriodStart>%s</RasterPeriodStart><RasterPeriodEnd>%s</RasterPeriodEnd></Historic>
  <Radolan><RasterPath>%s</RasterPath><RawDataPath>%s</RawDataPath><UrlRecent>%s/recent/bin</UrlRecent><UrlHistoric>%s/historical/bin</UrlHistoric></Radolan>
</Beldaza>
""" % (first.isoformat(), last.isoformat(), os.path.abspath(rasterdir), os.path.abspath(rawdir), url, url),
        "radolan_raster_mapping.xml": """<?xml version="1.0" encoding="utf-8"?>
<raster><header><ncols>2</ncols><nrows>2</nrows><xllcorner>3500000</xllcorner><yllcorner>5500000</yllcorner><cellsize>2000</cellsize><NODATA_value>-9999</NODATA_value><spatial_reference /></header>
<data>%s</data></raster>
""" % "".join("<cell><col>%d</col><row>%d</row><sources>%s</sources></cell>" % (c, r, "".join(
            "<cell><col>%d</col><row>%d</row><weight>0.2500</weight></cell>" % (2 * c + dc, 2 * r + dr)
            for dr in (0, 1) for dc in (0, 1))) for r in (0, 1) for c in (0, 1)),
    }
    time = "<time><start>%s</start><end>%s</end><start_hour>%s</start_hour></time>" % (
        series_first.strftime("%m/%d/%Y"), series_last.strftime("%m/%d/%Y"), start_hour)
    files["radolan_point_sensors_mapping.xml"] = "<mapping>%s<data>%s</data></mapping>\n" % (time, "".join(
        "<object><name>%s</name><sources><cell><col>%d</col><row>%d</row><weight>1.0000</weight></cell></sources></object>"
        % sensor for sensor in (("S1", 1, 2), ("S2", 3, 0))))
    files["radolan_catchment_mapping.xml"] = ("<mapping>%s<data><object><name>EZG1</name><sources>"
        "<cell><col>0</col><row>0</row><weight>0.5000</weight></cell><cell><col>1</col><row>1</row><weight>0.5000</weight></cell>"
        "</sources></object></data></mapping>\n" % time)
    for file_name, text in files.items():
        with open(os.path.join(appdir, file_name), "w", encoding="utf-8") as f:
            f.write(text)


def main(args):
    args, found = options(args)
    if args[:1] == ["server"] and len(args) == 3:
        server(args[1], args[2], found["--missing"], found["--clutter"])
    elif args[:1] == ["raw"] and len(args) == 3:
        raw(args[1], args[2], found["--clutter"])
    elif args[:1] == ["appdata"] and len(args) in (7, 10):
        appdata(*args[1:])
    else:
        sys.exit(__doc__)


if __name__ == "__main__":
    main(sys.argv[1:])
