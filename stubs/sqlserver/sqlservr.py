#!/usr/bin/env python3
# Stands in for Microsoft SQL Server: the CMS database that ExportSQL.GetSQLData reads.
# Speaks the part of the TDS protocol (7.x) that Mono's System.Data.SqlClient uses: PRELOGIN
# (no encryption), LOGIN7, SQL batches and attention. The real work is done by an in-memory
# SQLite database loaded from seed.sql, which also holds the logins (master.sql_logins) and the
# database names (master.databases). Listens on 127.0.0.1, port RALBETIA_SQL_PORT (default 14330).
import os, re, socket, socketserver, sqlite3, struct, threading

SEED = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'seed.sql')
DB = sqlite3.connect(':memory:', check_same_thread=False)
DB.executescript(open(SEED, encoding='utf-8').read())
LOCK = threading.Lock()
HOST = socket.gethostname()
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS

def bvar(s):   # B_VARCHAR: char count (1 byte) + UCS-2
    return bytes([len(s)]) + s.encode('utf-16-le')

def usvar(s):  # US_VARCHAR: char count (2 bytes) + UCS-2
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')

def envchange(kind, new, old=''):
    body = bytes([kind]) + (new + old if kind == 7 else bvar(new) + bvar(old))
    return b'\xE3' + struct.pack('<H', len(body)) + body

def message(number, cls, text, token=0xAA, state=1):  # ERROR (0xAA) or INFO (0xAB)
    body = struct.pack('<iBB', number, state, cls) + usvar(text) + bvar(HOST) + bvar('') + struct.pack('<i', 1)
    return bytes([token]) + struct.pack('<H', len(body)) + body

def done(status=0, count=0):  # DONE_ERROR 0x02, DONE_COUNT 0x10, DONE_ATTN 0x20
    return b'\xFD' + struct.pack('<HHQ', status, 0xC1, count)

def varbytes(b):  # USHORTLEN data of NVARCHAR / VARBINARY
    return struct.pack('<H', len(b)) + b

def column_type(values):
    """Picks a TDS type from the column's values, as SQLite keeps no declared type for results."""
    vals = [v for v in values if v is not None]
    if vals and all(isinstance(v, int) for v in vals):
        size = 4 if all(-2**31 <= v < 2**31 for v in vals) else 8
        return b'\x26' + bytes([size]), lambda v: bytes([size]) + v.to_bytes(size, 'little', signed=True)
    if vals and all(isinstance(v, (int, float)) for v in vals):
        return b'\x6D\x08', lambda v: b'\x08' + struct.pack('<d', v)
    if vals and all(isinstance(v, bytes) for v in vals):
        return b'\xA5\x40\x1F', varbytes
    return b'\xE7\x40\x1F' + COLLATION, lambda v: varbytes(str(v).encode('utf-16-le'))

NULLS = {0x26: b'\x00', 0x6D: b'\x00', 0xA5: b'\xFF\xFF', 0xE7: b'\xFF\xFF'}

def result_set(names, rows):
    cols = [column_type([r[i] for r in rows]) for i in range(len(names))]
    out = b'\x81' + struct.pack('<H', len(names))
    for name, (info, _) in zip(names, cols):
        out += struct.pack('<IH', 0, 0x0009) + info + bvar(name)  # flags: nullable, updatable unknown
    for r in rows:
        out += b'\xD1' + b''.join(NULLS[info[0]] if v is None else enc(v) for v, (info, enc) in zip(r, cols))
    return out

def to_sqlite(sql):
    """T-SQL that SQLite does not know: Convert(varchar(n), x) becomes CAST(x AS TEXT)."""
    return re.sub(r'convert\s*\(\s*n?(?:var)?char\s*\(\s*(?:\d+|max)\s*\)\s*,\s*([^()]+?)\s*\)',
                  r'CAST(\1 AS TEXT)', sql, flags=re.I)

def sql_error(e):
    text = str(e)
    m = re.match(r'no such (table|column): (?:\w+\.)?(.+)', text)
    if m and m.group(1) == 'table':
        return message(208, 16, "Invalid object name '%s'." % m.group(2))
    if m:
        return message(207, 16, "Invalid column name '%s'." % m.group(2))
    return message(102, 15, 'Incorrect syntax: %s.' % text)

def run_batch(sql):
    with LOCK:
        try:
            cur = DB.execute(to_sqlite(sql))
            rows = cur.fetchall()
        except sqlite3.Error as e:
            return sql_error(e) + done(0x02)
    if cur.description is None:
        return done(0x10, max(cur.rowcount, 0))
    return result_set([d[0] for d in cur.description], rows) + done(0x10, len(rows))

def prelogin_reply():
    opts = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (4, b'\x00')]  # 2 = ENCRYPT_NOT_SUP
    head, data, off = b'', b'', 5 * len(opts) + 1
    for token, value in opts:
        head += struct.pack('>BHH', token, off + len(data), len(value))
        data += value
    return head + b'\xFF' + data

def login_field(p, pos):
    off, n = struct.unpack_from('<HH', p, pos)
    return p[off:off + 2 * n]

def login(p, conn):
    """Checks LOGIN7's user, password and database against master.sql_logins / master.databases."""
    tds = struct.unpack_from('<I', p, 4)[0]
    conn.packet_size = struct.unpack_from('<I', p, 8)[0] or 4096
    user = login_field(p, 40).decode('utf-16-le')
    pwd = bytes(((b ^ 0xA5) & 0x0F) << 4 | (b ^ 0xA5) >> 4 for b in login_field(p, 44)).decode('utf-16-le')
    database = login_field(p, 68).decode('utf-16-le')
    with LOCK:
        ok = DB.execute('SELECT 1 FROM master.sql_logins WHERE name = ? COLLATE NOCASE AND password = ?',
                        (user, pwd)).fetchone()
        found = DB.execute("SELECT name FROM master.databases WHERE name = ? COLLATE NOCASE OR ? = '' ORDER BY rowid",
                           (database, database)).fetchone()
    if not ok:
        return message(18456, 14, "Login failed for user '%s'." % user) + done(0x02)
    if not found:
        return message(4060, 11, 'Cannot open database "%s" requested by the login. The login failed.' % database) + done(0x02)
    ack = b'\x01' + struct.pack('>I', min(tds, 0x74000004)) + bvar('Microsoft SQL Server') + bytes([15, 0, 0x07, 0xD0])
    return (envchange(1, found[0], 'master') + message(5701, 0, "Changed database context to '%s'." % found[0], 0xAB)
            + envchange(7, bytes([5]) + COLLATION, b'\x00')
            + b'\xAD' + struct.pack('<H', len(ack)) + ack
            + envchange(4, str(conn.packet_size), '4096') + done())

class Connection(socketserver.BaseRequestHandler):
    packet_size = 4096

    def read_exact(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                raise EOFError
            buf += chunk
        return buf

    def read_message(self):
        kind, payload = None, b''
        while True:
            kind, status, length = struct.unpack('>BBH', self.read_exact(4))
            self.read_exact(4)
            payload += self.read_exact(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, data):
        size, packet_id = self.packet_size - 8, 1
        for i in range(0, max(len(data), 1), size):
            part = data[i:i + size]
            last = i + size >= len(data)
            self.request.sendall(struct.pack('>BBHHBB', 0x04, 1 if last else 0, len(part) + 8, 0, packet_id % 256, 0) + part)
            packet_id += 1

    def handle(self):
        try:
            while True:
                kind, p = self.read_message()
                if kind == 0x12:
                    self.send(prelogin_reply())
                elif kind == 0x10:
                    self.send(login(p, self))
                elif kind == 0x01:  # SQL batch: ALL_HEADERS (total length first), then the text
                    self.send(run_batch(p[struct.unpack_from('<I', p)[0]:].decode('utf-16-le')))
                elif kind == 0x06:
                    self.send(done(0x20))
                else:
                    self.send(message(40000 + kind, 16, 'Request type %d is not supported.' % kind) + done(0x02))
        except (EOFError, ConnectionError):
            pass

class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True

if __name__ == '__main__':
    Server(('127.0.0.1', int(os.environ.get('RALBETIA_SQL_PORT', '14330'))), Connection).serve_forever()
