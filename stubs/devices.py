#!/usr/bin/env python3
"""Stand-in for the two serial devices of the leak-test bench: the tester board (PLC) and the marker.

Each device is a pseudo-terminal whose slave end gets a fixed link name (config.ini's COM and
COMMarker). Nothing is canned: what it sends follows from what it receives and from its state.

Tester board: takes frames "TID RID F AAAA LL DATA CS" (CR LF; F 'r' writes PLC RAM, 'f' one EEPROM
byte; CS is the byte sum mod 256 in upper-case hex without padding); text that is no valid frame is
ignored. The relay word is RAM[42..43]. Every 50 ms it sends "RID TID r 0060 0A DATA CS" CR with
RAM 0x60..0x69: 96/97 the key inputs, then vacuum, low, high and DP counts (16 bits, high byte
first). Each nozzle's line has its own vacuum, low, high and DP levels: a level moves toward its
supply while that nozzle's fill valve for it is on, falls back to ambient fast while that nozzle's
relief bit is on, and otherwise leaks toward ambient at --leak counts/s. The nozzles share the
sensors: each sends the level of the line farthest from ambient.

Marker: takes 0x06 frames (0x06 cmd addrHi addrLo data [0x0D]) and text lines ending CR. After
each text line is marked it answers "+=" and the last byte written to RAM address 0x31.

Standard input: a 4-digit hex word sets the key inputs (bytes 96, 97), "leak N" sets the leak rate.
"""
import argparse, os, re, select, sys, time, tty

p = argparse.ArgumentParser(description=__doc__.split('\n')[0])
p.add_argument('--tester', default='/tmp/plt-tester')
p.add_argument('--marker', default='/tmp/plt-marker')
p.add_argument('--rid', default='03')
p.add_argument('--tid', default='66')
p.add_argument('--leak', type=float, default=0, help='leak-down rate in counts per second')
p.add_argument('--keys', default='0000', help='key inputs, bytes 96 and 97 as 4 hex digits')
p.add_argument('--fill-bits', default='0,1,2 9,10,11', help='relay bits that fill the vacuum, low and high sensors, a group a nozzle')
p.add_argument('--relief-bits', default='3,12', help='relief relay bits, one a nozzle')
p.add_argument('--ambient', default='40000,4000,4000,4000', help='counts at no pressure: vacuum, low, high, DP')
p.add_argument('--supply', default='16000,24000,52000,4000', help='counts of the supplies: vacuum, low, high, DP')
p.add_argument('--mark-time', type=float, default=0.5, help='seconds a marking takes')
a = p.parse_args()

def checksum(text):
    return format(sum(text.encode('latin-1')) & 0xff, 'X')

def open_port(link):
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    os.set_blocking(master, False)
    return master, slave

tester, tester_slave = open_port(a.tester)
marker, marker_slave = open_port(a.marker)
ram = bytearray(0x10000)
eeprom = bytearray(0x10000)
ram[96], ram[97] = bytes.fromhex(a.keys)
ambient = [float(x) for x in a.ambient.split(',')]
supply = [float(x) for x in a.supply.split(',')]
fill_bits = [[int(x) for x in nozzle.split(',')] for nozzle in a.fill_bits.split()]
relief_bits = [int(x) for x in a.relief_bits.split(',')]
levels = [list(ambient) for bits in fill_bits]
leak = a.leak
FILL_RATE, RELIEF_RATE = 40000.0, 80000.0
frame = re.compile(r'^(..)(..)([rf])([0-9A-F]{4})([0-9A-F]{2})([0-9A-F]+)$')
tester_in, marker_in = b'', b''
marker_memory = {}
marks_due = []
print('tester board on %s, marker on %s' % (a.tester, a.marker), flush=True)

def take_frame(line):
    m = frame.match(line)
    if not m or m.group(1) != a.tid or m.group(2) != a.rid:
        return
    count = int(m.group(5), 16)
    data, cs = m.group(6)[:2 * count], m.group(6)[2 * count:]
    if len(data) != 2 * count or cs != checksum(line[:len(line) - len(cs)]):
        return
    address = int(m.group(4), 16)
    memory = ram if m.group(3) == 'r' else eeprom
    memory[address:address + count] = bytes.fromhex(data)

def step(dt):
    relays = ram[42] * 256 + ram[43]
    for level, bits, relief in zip(levels, fill_bits, relief_bits):
        for i in range(4):
            if relays >> relief & 1:
                target, rate = ambient[i], RELIEF_RATE
            elif i < len(bits) and relays >> bits[i] & 1:
                target, rate = supply[i], FILL_RATE
            else:
                target, rate = ambient[i], leak
            move = min(abs(target - level[i]), rate * dt)
            level[i] += move if target > level[i] else -move
    for i in range(4):
        count = int(round(max((level[i] for level in levels), key=lambda v: abs(v - ambient[i]))))
        ram[98 + 2 * i], ram[99 + 2 * i] = count >> 8 & 0xff, count & 0xff

def send_packet():
    text = a.rid + a.tid + 'r' + '0060' + '0A' + ram[0x60:0x6A].hex().upper()
    try:
        os.write(tester, (text + checksum(text) + '\r').encode())
    except (BlockingIOError, OSError):
        pass

def read_marker(data):
    global marker_in
    marker_in += data
    while marker_in:
        if marker_in[0] == 0x06:
            if len(marker_in) < 6:
                return
            cmd, address, value = marker_in[1], marker_in[2] * 256 + marker_in[3], marker_in[4]
            if not cmd & 8:
                marker_memory[(cmd, address)] = value
            marker_in = marker_in[6 if marker_in[5] == 0x0D else 5:]
        elif b'\r' in marker_in:
            stop = marker_in.find(b'\r')
            following = marker_in.find(b'\x06')
            if 0 <= following < stop:
                marker_in = marker_in[following:]
                continue
            marks_due.append((time.time() + a.mark_time, marker_in[:stop]))
            marker_in = marker_in[stop + 1:]
        else:
            return

last = time.time()
inputs = [tester, marker, sys.stdin]
while True:
    ready, _, _ = select.select(inputs, [], [], 0.05)
    if tester in ready:
        try:
            tester_in += os.read(tester, 4096)
        except OSError:
            pass
        *lines, tester_in = re.split(rb'[\r\n]', tester_in)
        for line in lines:
            take_frame(line.decode('latin-1'))
    if marker in ready:
        try:
            read_marker(os.read(marker, 4096))
        except OSError:
            pass
    if sys.stdin in ready:
        command = sys.stdin.readline()
        if not command:
            inputs.remove(sys.stdin)
        elif command.startswith('leak'):
            leak = float(command.split()[1])
        elif re.match(r'^[0-9A-Fa-f]{4}$', command.strip()):
            ram[96], ram[97] = bytes.fromhex(command.strip())
    now = time.time()
    while marks_due and marks_due[0][0] <= now:
        marks_due.pop(0)
        os.write(marker, b'+=' + bytes([marker_memory.get((0, 0x31), 0)]))
    if now - last >= 0.05:
        step(now - last)
        last = now
        send_packet()
