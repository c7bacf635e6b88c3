#!/bin/bash
# STAND-IN: starts the local replacement of the vendor's web service (VendorServices.exe, SOAP on
# 127.0.0.1:8090) and of its FTP file store (Debian's pyftpdlib on 127.0.0.1:2121, user vendor),
# both serving FOLDER. Usage: start.sh BUILD-FOLDER FOLDER. Stop them with: kill $(cat FOLDER/*.pid)
build=$(cd "$1" && pwd)
mkdir -p "$2" && folder=$(cd "$2" && pwd)
mono "$build/VendorServices.exe" 8090 2121 "$folder" > "$folder/soap.log" 2>&1 &
echo $! > "$folder/soap.pid"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -d "$folder" -u vendor -P vendor -w > "$folder/ftp.log" 2>&1 &
echo $! > "$folder/ftp.pid"
for i in $(seq 50); do
  grep -q listening "$folder/soap.log" 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null && exit 0
  sleep 0.2
done
echo "vendor stand-in did not start" >&2; exit 1
