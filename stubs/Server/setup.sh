#!/bin/sh
# Stand-in for the app's servers: points the server names at this machine (/etc/hosts) and makes this machine
# trust the server's own certificate for the https name. Idempotent; run as root.
set -e
DIR=$(cd "$(dirname "$0")" && pwd)
for name in media-server.example headset-server.example aikanvod.miguvideo.com gw.aikan.miguvideo.com; do
  grep -Eq "^127\.0\.0\.1([[:space:]]+[^#]*)?[[:space:]]$name([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $name" >> /etc/hosts
done
if [ ! -f "$DIR/gw-cert.pem" ] || [ ! -f "$DIR/gw-key.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout "$DIR/gw-key.pem" -out "$DIR/gw-cert.pem" \
    -subj "/CN=gw.aikan.miguvideo.com" -addext "subjectAltName=DNS:gw.aikan.miguvideo.com" \
    -addext "basicConstraints=critical,CA:TRUE" >/dev/null 2>&1
fi
CA=/usr/local/share/ca-certificates/stub-gw-aikan-$(openssl x509 -noout -fingerprint -sha1 -in "$DIR/gw-cert.pem" | tr -dc "A-F0-9" | cut -c1-12).crt
if ! cmp -s "$DIR/gw-cert.pem" "$CA"; then
  mkdir -p /usr/local/share/ca-certificates
  cp "$DIR/gw-cert.pem" "$CA"
  update-ca-certificates >/dev/null 2>&1
fi
