#!/usr/bin/env python3
"""Write blank placeholder assets into Content/ (the ContentManager RootDirectory).

Asset names are parsed from the C# sources under src/ on every run, so the output
follows the code:
  * textures    - every "Game/..." literal in src/**/*.cs that is not under Game/Audio/
                  and does not end in "/"; written as opaque single-colour PNGs (1-bit
                  palette, colour from a hash of the name; MonoGame loads Name.png when no
                  Name.xnb exists). The Game/Fonts/ sheets are RGBA: one row of 24x32
                  cells, one per character of the chart given to Set_CharacterChart, each
                  a block with a 2 px clear margin (the space cell fully clear).
  * sounds      - LoadMenu.cs Sound_Assets plus the host/participant voice clips built
                  from the Line enums and LineCount values in Script.cs; SoundEffect .xnb
                  files holding 5 ms of 16-bit mono silence.
  * songs       - LoadMenu.cs Music_Assets; Song .xnb (SongReader + Int32Reader) that
                  points at TrackN.ogg next to it.
  * System/Arial - a tiny SpriteFont .xnb (ASCII 32..126, blank white blocks).

The .ogg files: an existing TrackN.ogg is kept as is (so re-running does not churn the
repo); a missing one is made with `sox` (0.5 s of silence). Without sox a missing .ogg
is reported and skipped. Everything else uses only the Python standard library.
"""
import glob, os, re, shutil, struct, subprocess, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, "src")
OUT = os.path.join(HERE, "Content")
counts = {}


def read(rel):
    with open(os.path.join(SRC, rel), encoding="utf-8-sig") as f:
        return f.read()


def unescape(s):
    return re.sub(r"\\(.)", r"\1", s)


STR = r'"((?:[^"\\]|\\.)*)"'


def array_literals(text, name):
    body = re.search(name + r"\s*=\s*new\s+string\s*\[\s*\]\s*\{(.*?)\}", text, re.S).group(1)
    return [unescape(s) for s in re.findall(STR, body)]


def write(name, data, kind):
    path = os.path.join(OUT, *name.split("/"))
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)
    counts[kind] = counts.get(kind, 0) + 1


# ---------------------------------------------------------------- PNG
def png(w, h, rows, ctype, depth=8, plte=None):
    """rows: list of h raw scanlines (bytes, without the filter byte)."""
    def chunk(tag, data):
        return struct.pack(">I", len(data)) + tag + data + struct.pack(">I", zlib.crc32(tag + data))
    raw = b"".join(b"\0" + r for r in rows)
    ihdr = struct.pack(">IIBBBBB", w, h, depth, ctype, 0, 0, 0)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", ihdr) + (chunk(b"PLTE", plte) if plte else b"")
            + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b""))


def solid_png(w, h, rgb):
    # 1-bit palette PNG with a one-entry palette: single colour, a few dozen bytes.
    return png(w, h, [b"\0" * ((w + 7) // 8)] * h, 3, 1, rgb)


def colour(name):
    c = zlib.crc32(name.encode())
    return bytes(64 + ((c >> s) & 0xFF) * 191 // 255 for s in (0, 8, 16))


def texture_size(name):
    leaf = name.rsplit("/", 1)[1]
    if name.startswith("Game/Menus/Backdrop/"):
        if leaf.startswith(("Gradient", "Glow")):
            return 1280, 720
        return (256, 256) if leaf == "BigHeart" else (64, 64)
    if name.startswith("Game/Menus/Logo/"):
        return (256, 128) if leaf.startswith("SmallLogo_") else (512, 256)
    if name.startswith("Game/Characters/"):
        if re.match(r"Game/Characters/(\w+_Host|Participants/(Male|Female)/)", name):
            return 256, 512
        return 128, 128
    if leaf.startswith(("Desc_", "Help_")):
        return 400, 100
    if leaf.startswith("Icon_"):
        return 96, 96
    return {"Press_Start": (300, 60), "Overscan_Guide": (1280, 720)}.get(leaf, (128, 128))


def font_sheet(name, chart, cw=24, ch=32, m=2):
    px, clear = colour(name) + b"\xff", b"\0\0\0\0"
    rows = []
    for y in range(ch):
        line = b""
        for c in chart:
            solid = c != " " and m <= y < ch - m
            line += clear * m + (px if solid else clear) * (cw - 2 * m) + clear * m
        rows.append(line)
    return png(cw * len(chart), ch, rows, 6)


# ---------------------------------------------------------------- XNB
def v7(n):
    out = b""
    while True:
        b, n = n & 0x7F, n >> 7
        out += bytes([b | (0x80 if n else 0)])
        if not n:
            return out


def xstr(s):
    b = s.encode("utf-8")
    return v7(len(b)) + b


def xnb(readers, body):
    content = v7(len(readers)) + b"".join(xstr("Microsoft.Xna.Framework.Content." + r)
                                          + struct.pack("<i", 0) for r in readers)
    content += v7(0) + body
    return b"XNBd" + bytes([5, 0]) + struct.pack("<I", 10 + len(content)) + content


def sound_effect(samples=110, rate=22050):
    fmt = struct.pack("<HHIIHHH", 1, 1, rate, rate * 2, 2, 16, 0)
    data = b"\0" * (samples * 2)
    body = (v7(1) + struct.pack("<I", len(fmt)) + fmt + struct.pack("<I", len(data)) + data
            + struct.pack("<iii", 0, samples, samples * 1000 // rate))
    return xnb(["SoundEffectReader"], body)


def song(ogg_name, ms=500):
    return xnb(["SongReader", "Int32Reader"], v7(1) + xstr(ogg_name) + v7(2) + struct.pack("<i", ms))


def sprite_font(cw=8, ch=12):
    # Texture 2*cw x ch: left cell a white block with 1 px clear margin, right cell clear.
    pix = bytearray(2 * cw * ch * 4)
    for y in range(1, ch - 1):
        for x in range(1, cw - 1):
            pix[(y * 2 * cw + x) * 4:(y * 2 * cw + x) * 4 + 4] = b"\xff" * 4
    chars = [chr(c) for c in range(32, 127)]
    rect = lambda x, y, w, h: struct.pack("<iiii", x, y, w, h)
    lst = lambda items: struct.pack("<i", len(items)) + b"".join(items)
    body = v7(1) + v7(2) + struct.pack("<iiiiI", 0, 2 * cw, ch, 1, len(pix)) + bytes(pix)
    body += v7(3) + lst([rect(cw if c == " " else 0, 0, cw, ch) for c in chars])
    body += v7(3) + lst([rect(0, 0, cw, ch) for c in chars])
    body += v7(5) + lst([c.encode() for c in chars])
    body += struct.pack("<if", ch + 2, 0.0)
    body += v7(7) + lst([struct.pack("<fff", 0, cw, 0) for c in chars])
    body += b"\x01" + b"?"
    return xnb(["SpriteFontReader", "Texture2DReader",
                "ListReader`1[[Microsoft.Xna.Framework.Rectangle, Microsoft.Xna.Framework]]",
                "RectangleReader",
                "ListReader`1[[System.Char, mscorlib]]",
                "CharReader",
                "ListReader`1[[Microsoft.Xna.Framework.Vector3, Microsoft.Xna.Framework]]",
                "Vector3Reader"], body)


# ---------------------------------------------------------------- voices
def script_lines(text, cls):
    part = re.search(r"class\s+" + cls + r"\b(.*?)(?=\bclass\s|\Z)", text, re.S).group(1)
    enum = re.search(r"enum\s+Line\s*\{(.*?)\}", part, re.S).group(1)
    names = [n.strip() for n in enum.split(",") if n.strip()]
    cnt = dict(re.findall(r"LineCount\[\(int\)Line\.(\w+)\]\s*=\s*(\d+)", part))
    return [(n, int(cnt.get(n, 0))) for n in names]


def main():
    load_menu = read("ThePerfectMatch/Menus/LoadMenu.cs")
    script = read("ThePerfectMatch/Objects/Script.cs")

    # Textures
    chart = unescape(re.search(r"Set_CharacterChart\(\s*'.*?'\s*,\s*" + STR, load_menu).group(1))
    textures = set()
    for path in glob.glob(os.path.join(SRC, "**", "*.cs"), recursive=True):
        with open(path, encoding="utf-8-sig") as f:
            for s in re.findall(STR, f.read()):
                s = unescape(s)
                if s.startswith("Game/") and not s.startswith("Game/Audio/") and not s.endswith("/"):
                    textures.add(s)
    for name in sorted(textures):
        if name.startswith("Game/Fonts/"):
            write(name + ".png", font_sheet(name, chart), "font sheet png")
        else:
            w, h = texture_size(name)
            write(name + ".png", solid_png(w, h, colour(name)), "texture png")

    # Sound effects and voices
    sounds = array_literals(load_menu, "Sound_Assets")
    for line, n in script_lines(script, "HostScript"):
        for k in range(1, n + 1):
            for who in ("FemaleHost", "MaleHost"):
                sounds.append("Game/Audio/Voices/%s/%s/%s_%d" % (who, line, line, k))
    for line, n in script_lines(script, "ParticipantScript"):
        for k in range(1, n + 1):
            for who in ("Female", "Male"):
                sounds.append("Game/Audio/Voices/Participants/%s/1/%s/%s_%d" % (who, line, line, k))
    for name in dict.fromkeys(sounds):
        write(name + ".xnb", sound_effect(), "sound effect xnb")

    # Songs
    for name in array_literals(load_menu, "Music_Assets"):
        leaf = name.rsplit("/", 1)[1] + ".ogg"
        write(name + ".xnb", song(leaf), "song xnb")
        ogg = os.path.join(OUT, *name.split("/")) + ".ogg"
        if os.path.exists(ogg):
            counts["song ogg (kept)"] = counts.get("song ogg (kept)", 0) + 1
        elif shutil.which("sox"):
            subprocess.run(["sox", "-n", "-r", "22050", "-c", "1", ogg, "trim", "0", "0.5"], check=True)
            counts["song ogg (sox)"] = counts.get("song ogg (sox)", 0) + 1
        else:
            print("WARNING: sox not found, %s is missing" % ogg)

    # SpriteFont
    write("System/Arial.xnb", sprite_font(), "spritefont xnb")

    for k, v in counts.items():
        print("%4d %s" % (v, k))


if __name__ == "__main__":
    main()
