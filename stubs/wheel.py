# Stands in for the filter wheel: a pseudo-terminal is its serial port. Prints the port's
# name, then writes back each digit written to it, half a second later, as the position reached.
import os, pty, time, tty
master, slave = pty.openpty()
tty.setraw(slave)
print(os.ttyname(slave), flush=True)
while True:
    for c in os.read(master, 64):
        if chr(c).isdigit():
            time.sleep(0.5)
            os.write(master, bytes([c]))
