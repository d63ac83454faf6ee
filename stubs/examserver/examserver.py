#!/usr/bin/env python3
"""Stand-in for the exam server that JalreLix talks to (WebAddress + "/servlet/<Name>.do").

Serves the examinees, photos and papers of its data folder and writes what it receives
(answers, heartbeats) into the folder given on the command line.

    python3 examserver.py PORT OUT_FOLDER
"""
import io
import json
import os
import sys
import threading
import time
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")
OUT = sys.argv[2] if len(sys.argv) > 2 else "."
with open(os.path.join(DATA, "examinees.json"), encoding="utf-8") as f:
    DB = json.load(f)
zips = {}
lock = threading.Lock()


def paper_zip(subject_id):
    """The zipped paper folder of a subject id, or None; the same bytes on every call."""
    folder = os.path.join(DATA, "papers", str(subject_id))
    if not os.path.isdir(folder):
        return None
    with lock:
        if subject_id not in zips:
            buf = io.BytesIO()
            with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
                for root, dirs, files in os.walk(folder):
                    dirs.sort()
                    for name in sorted(files):
                        path = os.path.join(root, name)
                        info = zipfile.ZipInfo(os.path.relpath(path, folder).replace(os.sep, "/"), (2026, 1, 1, 0, 0, 0))
                        info.compress_type = zipfile.ZIP_DEFLATED
                        with open(path, "rb") as f:
                            z.writestr(info, f.read())
            zips[subject_id] = buf.getvalue()
        return zips[subject_id]


def record(name, key, value):
    """Keeps the latest value for each key in OUT/name (a JSON object)."""
    path = os.path.join(OUT, name)
    with lock:
        data = {}
        if os.path.exists(path):
            with open(path, encoding="utf-8") as f:
                data = json.load(f)
        data[key] = value
        with open(path, "w", encoding="utf-8") as f:
            json.dump(data, f, ensure_ascii=False, indent=1)


class Handler(BaseHTTPRequestHandler):
    def reply(self, body, status=200, kind="text/plain; charset=utf-8"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/servlet/getServerTime.do":
            return self.reply(time.strftime("%Y-%m-%d %H:%M:%S"))
        if url.path == "/servlet/DownPaper.do":
            data = paper_zip(query.get("p", ""))
            return self.reply(data, kind="application/zip") if data else self.reply("试卷不存在", 404)
        if url.path == "/servlet/DownFile.do" and query.get("photo") == "1":
            path = os.path.join(DATA, "photos", os.path.basename(query.get("p", "")))
            if os.path.isfile(path):
                with open(path, "rb") as f:
                    return self.reply(f.read(), kind="image/png")
        self.reply("not found", 404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        form = {k: v[0] for k, v in parse_qs(body).items()}
        sn = form.get("examineeSn", "")
        if self.path == "/servlet/login.do":
            examinee = next((e for e in DB["examinees"] if e["ExamineeSn"] == sn), None)
            return self.reply(json.dumps(examinee, ensure_ascii=False) if examinee else "考生不存在")
        if self.path == "/servlet/getPaperSize.do":
            data = paper_zip(DB["subjects"].get(form.get("subjectName", ""), ""))
            return self.reply(str(len(data)) if data else "试卷不存在")
        if self.path == "/servlet/saveResult.do" and sn:
            record("results.json", sn, form.get("result", ""))
            return self.reply("ok")
        if self.path == "/servlet/clientConnect.do" and sn:
            record("clients.json", sn, time.strftime("%Y-%m-%d %H:%M:%S"))
            return self.reply("ok")
        self.reply("not found", 404)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    os.makedirs(OUT, exist_ok=True)
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
