#!/bin/bash
# Installs and starts what the tests need (MariaDB with two test databases and their DSNs,
# the PDF printer, an SMTP server on this machine), then builds and runs the tests.
set -e
cd "$(dirname "$0")/.."
packages="mono-complete unixodbc odbc-mariadb mariadb-server xvfb xauth python3-aiosmtpd cups printer-driver-cups-pdf poppler-utils"
if ! dpkg -s $packages >/dev/null 2>&1; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
service mariadb start >/dev/null
mariadb < tests/fixture.sql
for db in sqltools_test sqltools_test2; do
	grep -q "^\[$db\]" /etc/odbc.ini 2>/dev/null || printf '[%s]\nDriver=MariaDB Unicode\nServer=localhost\nDatabase=%s\n\n' $db $db >> /etc/odbc.ini
done
service cups start >/dev/null
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E 2>/dev/null
lpoptions -d PDF >/dev/null
mkdir -p /root/PDF
mkdir -p /tmp/sqltools-mail/{cur,new,tmp}
pgrep -f "aiosmtpd -n -l 127.0.0.1:25" >/dev/null || (/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox /tmp/sqltools-mail &)
mcs -out:stubs/odbcad32.exe stubs/odbcad32.cs
mono stubs/odbcad32.exe
export PATH="$PWD/stubs:$PATH" MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/SqlTools.Tests
