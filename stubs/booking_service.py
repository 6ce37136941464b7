#!/usr/bin/env python3
"""Stand-in for the booking web service that BrileVo.Common.BrileVo.Proxy.BrileVo calls.

A small SOAP 1.1 server (namespace http://calsatro.co.il/) on 127.0.0.1:8089 with the five
operations of the proxy; its bookings live in memory for as long as it runs.
"""
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

NS = "http://calsatro.co.il/"
bookings = {}  # (organization, book_number) -> the fields sent, "status" being the type


def local(tag):
    return tag.rsplit("}", 1)[-1]


def as_time(text):
    return datetime.fromisoformat(text.strip()).replace(tzinfo=None)


def statuses(organization, item, since=None):
    return "".join(
        "<%s><book_number>%s</book_number><status>%s</status></%s>"
        % (item, escape(b["book_number"]), escape(b["status"]), item)
        for (org, _), b in bookings.items()
        if org == organization and (since is None or as_time(b["book_time"]) >= as_time(since)))


def answer(operation, args):
    if operation == "IsAlive":
        return "<Success>true</Success>"
    if operation == "webservice":
        key = (args["organization"], args["book_number"])
        known = key in bookings
        bookings[key] = dict(args, status=args["type"])
        return escape("booking %s %s" % (args["book_number"], "updated" if known else "recorded"))
    if operation == "booking_report":
        return statuses(args["organization"], "BookingStatus")
    if operation == "booking_report_new":
        return statuses(args["organization"], "BookingStatusNew")
    if operation == "booking_report_old":
        return statuses(args["organization"], "BookingStatus", args["time"])
    raise KeyError(operation)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        body = self.rfile.read(int(self.headers["Content-Length"]))
        call = next(iter(next(e for e in ET.fromstring(body) if local(e.tag) == "Body")))
        operation = local(call.tag)
        args = {local(e.tag): e.text or "" for e in call}
        try:
            result = answer(operation, args)
            status, payload = 200, ('<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>'
                                    % (operation, NS, operation, result, operation, operation))
        except (KeyError, ValueError) as e:
            status, payload = 500, ("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>"
                                    % escape(repr(e)))
        data = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
                "<soap:Body>%s</soap:Body></soap:Envelope>" % payload).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", 8089), Handler).serve_forever()
