#!/usr/bin/env python3
"""Makes res/Config/SysData.bytes, the config blob, from res/Config/sysdata.txt and the files of
res/Config/sysdata/ (one a group of modules, read by name after sysdata.txt).

Usage (from the repository root): python3 res/Config/make_sysdata.py

The tables, their order and each field's width are taken from src/com/game/data/SysDataRead.cs,
so the blob always matches the reader: every table is written under its record class name, with
the rows sysdata.txt gives it (none for the others). sysdata.txt holds sections:
    table SysItemVo
    unikey  id  name ...      (a tab-separated header naming any of the table's fields)
    1001    1001  Potion ...  (one row a line; a field left out is 0, empty or false)
Lists are written as JSON arrays ([1,2], [[1,2],[3,4]]); lines starting with # are comments.
A table may have sections in several files; a row's first cell (its key) stands once in a table.
Numbers go big-endian as proto_util reads them: a string is a ushort count of UTF-8 bytes, a
list a signed 16-bit count of items.
"""
import json
import os
import re
import struct

HERE = os.path.dirname(os.path.abspath(__file__))
READER = os.path.join(HERE, "..", "..", "src", "com", "game", "data", "SysDataRead.cs")
SCALAR = {"readInt": ">i", "readUInt": ">I", "readUShort": ">H", "readUByte": ">B",
          "readULong": ">Q", "readBool": ">?"}
LOOP = {"readLoopUInt": (">I", 1), "readLoopUInt2": (">I", 2), "readLoopUInt3": (">I", 3),
        "readLoopInt": (">i", 1), "readLoopInt2": (">i", 2), "readLoopByte": (">B", 1),
        "readLoopUShort": (">H", 1)}


def schema():
    tables = []
    for line in open(READER, encoding="utf-8-sig"):
        m = re.match(r"\s*([\w.]+) vo = new \1\(\);", line)
        if m:
            tables.append((m.group(1), []))
            continue
        m = re.match(r"\s*vo\.(\w+) = (?:proto_util|DataRead_Ex)\.(\w+)\(stream\);", line)
        if m:
            tables[-1][1].append((m.group(1), m.group(2)))
    return tables


def rows():
    found, keys = {}, set()
    folder = os.path.join(HERE, "sysdata")
    files = [os.path.join(HERE, "sysdata.txt")]
    if os.path.isdir(folder):
        files += [os.path.join(folder, f) for f in sorted(os.listdir(folder)) if f.endswith(".txt")]
    for path in files:
        table, header = None, None
        name = os.path.relpath(path, HERE)
        for n, line in enumerate(open(path, encoding="utf-8"), 1):
            line = line.rstrip("\r\n")
            if not line.strip() or line.startswith("#"):
                continue
            if line.startswith("table "):
                table, header = line.split()[1], None
                found.setdefault(table, [])
            elif header is None:
                header = line.split("\t")
            else:
                cells = line.split("\t")
                if len(cells) > len(header):
                    raise SystemExit(f"{name}:{n}: more cells than the header names")
                if (table, cells[0]) in keys:
                    raise SystemExit(f"{name}:{n}: {table} has a row {cells[0]} already")
                keys.add((table, cells[0]))
                found[table].append(dict(zip(header, cells)))
    return found


def string(text):
    data = text.encode("utf-8")
    return struct.pack(">H", len(data)) + data


def loop(value, fmt, depth):
    out = struct.pack(">h", len(value))
    for item in value:
        out += loop(item, fmt, depth - 1) if depth > 1 else struct.pack(fmt, item)
    return out


def field(read, cell):
    if read == "readString":
        return string(cell or "")
    if read in SCALAR:
        if read == "readBool":
            return struct.pack(">?", cell.strip().lower() in ("1", "true"))
        return struct.pack(SCALAR[read], int(cell or 0))
    fmt, depth = LOOP[read]
    return loop(json.loads(cell) if cell else [], fmt, depth)


def main():
    given = rows()
    out = bytearray()
    for name, fields in schema():
        table = given.pop(name, [])
        known = {f for f, _ in fields}
        for row in table:
            for key in row:
                if key not in known:
                    raise SystemExit(f"{name} has no field {key}")
        out += string(name) + struct.pack(">H", len(table))
        for row in table:
            for f, read in fields:
                out += field(read, row.get(f, ""))
    if given:
        raise SystemExit("no such table: " + ", ".join(given))
    with open(os.path.join(HERE, "SysData.bytes"), "wb") as f:
        f.write(out)
    print(f"SysData.bytes: {len(out)} bytes")


main()
