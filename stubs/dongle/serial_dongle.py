#!/usr/bin/env python3
"""Stand-in for the serial line of the CySmart BLE USB dongle: a pseudo-terminal, linked at the
name given (a name that Mono's SerialPort.GetPortNames lists, default /dev/ttyUSB0), that answers
each heartbeat 43 59 00 FC 00 00 with the dongle's 8-byte reply, which starts BD A7."""
import os
import select
import signal
import sys
import tty

HEARTBEAT = bytes([0x43, 0x59, 0x00, 0xFC, 0x00, 0x00])
REPLY = bytes([0xBD, 0xA7, 0x00, 0xFC, 0x02, 0x00, 0x00, 0x00])  # event, command, length, status


def main():
    link = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB0"
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    received = b""
    try:
        while True:
            select.select([master], [], [])
            received += os.read(master, 256)
            while HEARTBEAT in received:
                received = received.split(HEARTBEAT, 1)[1]
                os.write(master, REPLY)
            received = received[-len(HEARTBEAT):]
    finally:
        os.remove(link)


if __name__ == "__main__":
    main()
