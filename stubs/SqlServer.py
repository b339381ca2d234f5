# Stand-in for SQL Server: answers System.Data.SqlClient in TDS on 127.0.0.1:1433, running the SQL in SQLite.
import datetime, re, socket, socketserver, sqlite3, struct, sys

db = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
for f in sys.argv[1:]:
    db.executescript(open(f, encoding='utf-8').read())
COLL = bytes.fromhex('0904d00034')
DONE = b'\xfd\x10\0\0\0'


def params(d):
    i, out = struct.unpack_from('<I', d)[0] + 6, []
    while i < len(d):
        n = d[i] * 2
        name, t = d[i + 1:i + 1 + n].decode('utf-16-le'), d[i + 2 + n]
        i += n + 3
        if t == 0xE7:
            ln, i = struct.unpack_from('<H', d, i + 7)[0], i + 9
            v = None if ln == 0xFFFF else d[i:i + ln].decode('utf-16-le')
        else:
            ln, i = d[i + 1], i + 2
            v = int.from_bytes(d[i:i + ln], 'little', signed=True) if ln else None
            if t == 0x6F and ln:  # days since 1900, 1/300 s of the day
                v = str(datetime.datetime(1900, 1, 1) + datetime.timedelta(v & 0xFFFFFFFF, (v >> 32) / 300))[:19]
        i += ln % 0xFFFF
        out.append((name[1:], v))
    return out


def run(d):
    p = params(d)
    c = db.execute(re.sub(r'(?is)^\s*select\s+top\s+(\d+)\s+(.*)', r'select \2 limit \1', p[0][1]), dict(p[2:]))
    rows = c.fetchall()
    if not c.description:
        return DONE + struct.pack('<q', c.rowcount)
    ints = [isinstance(v, int) for v in (rows[0] if rows else c.description)]
    out = b'\x81' + struct.pack('<H', len(ints))
    for col, n in zip(c.description, ints):
        name = col[0].encode('utf-16-le')
        out += b'\0\0\0\0\x01\0' + (b'\x26\x04' if n else b'\xe7\x40\x1f' + COLL) + bytes([len(name) // 2]) + name
    for r in rows:
        out += b'\xd1'
        for v, n in zip(r, ints):
            if v is None:
                out += b'\0' if n else b'\xff\xff'
            elif n:
                out += b'\x04' + struct.pack('<i', v)
            else:
                s = str(v).encode('utf-16-le')
                out += struct.pack('<H', len(s)) + s
    return out + DONE + struct.pack('<q', len(rows))


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        while h := self.request.recv(8, socket.MSG_WAITALL):
            d = self.request.recv(struct.unpack('>H', h[2:4])[0] - 8, socket.MSG_WAITALL)
            if h[0] == 0x12:  # PRELOGIN: no encryption
                r = bytes.fromhex('00000b00060100110001ff') + bytes(6) + b'\x02'
            elif h[0] == 0x10:  # LOGIN7: LOGINACK, ENVCHANGE to the collation, DONE
                r = bytes.fromhex('ad0a00017400000400') + bytes(4) + b'\xe3\x08\0\x07\x05' + COLL + b'\0' + DONE + bytes(8)
            else:
                r = run(d)
            self.request.sendall(b'\x04\x01' + struct.pack('>H', len(r) + 8) + bytes(4) + r)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Handler).serve_forever()
