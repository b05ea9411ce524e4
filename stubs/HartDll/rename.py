#!/usr/bin/env python3
"""Renames the exports _Name_N of the HartDll stand-in to the stdcall names _Name@N that
src/MyDll.cs imports, in .dynstr, and rebuilds the SysV .hash table to match (GNU ld refuses
'@' in a name). The library must be a 64-bit little-endian ELF linked with --hash-style=sysv.
Usage: rename.py FILE"""
import re
import struct
import sys

path = sys.argv[1]
elf = bytearray(open(path, "rb").read())
shoff, = struct.unpack_from("<Q", elf, 0x28)
shentsize, shnum, shstrndx = struct.unpack_from("<HHH", elf, 0x3A)
# Elf64_Shdr: name, type, flags, addr, offset, size, link, info, addralign, entsize
headers = [struct.unpack_from("<IIQQQQIIQQ", elf, shoff + i * shentsize) for i in range(shnum)]


def cstr(at):
    return bytes(elf[at:elf.index(0, at)])


sections = {cstr(headers[shstrndx][4] + h[0]).decode(): h for h in headers}
dynsym, dynstr, hashtab = sections[".dynsym"][4], sections[".dynstr"][4], sections[".hash"][4]
nbucket, nchain = struct.unpack_from("<II", elf, hashtab)


def elf_hash(name):
    h = 0
    for c in name:
        h = (h << 4) + c
        g = h & 0xF0000000
        h = (h ^ (g >> 24)) & ~g
    return h


buckets, chains, renamed = [0] * nbucket, [0] * nchain, 0
for i in range(1, nchain):
    at = dynstr + struct.unpack_from("<I", elf, dynsym + 24 * i)[0]   # Elf64_Sym.st_name
    name = cstr(at)
    if re.fullmatch(rb"_[A-Za-z]+_\d+", name):
        elf[at + name.rindex(b"_")] = ord("@")
        renamed += 1
    h = elf_hash(cstr(at)) % nbucket
    chains[i], buckets[h] = buckets[h], i
struct.pack_into("<%dI" % (nbucket + nchain), elf, hashtab + 8, *buckets, *chains)
open(path, "wb").write(elf)
print("rename.py: %d exports renamed in %s" % (renamed, path))
