#!/usr/bin/env bash
# Stand-in for the entitlement server (EMS): makes its certificate for 127.0.0.1 once, trusts it
# system-wide (update-ca-certificates) and for Mono (cert-sync), then, given a port, serves
# HTTPS there (ems_server.py). Usage: ems.sh [PORT]   (needs root for the trust step)
set -euo pipefail
dir="$(cd "$(dirname "$0")" && pwd)"
cert="$dir/cert/ems.crt"
key="$dir/cert/ems.key"

if [ ! -f "$cert" ] || [ ! -f "$key" ]; then
  mkdir -p "$dir/cert"
  # Mono matches the host against DNS names only, so 127.0.0.1 is also given as a DNS name. Mono's store
  # keeps one certificate per subject, so each checkout's certificate gets a subject of its own.
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1/OU=$(openssl rand -hex 8)" \
    -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" -addext "basicConstraints=critical,CA:TRUE" \
    -keyout "$key" -out "$cert" 2>/dev/null
fi
# Trusted under its own fingerprint, so that the certificates of other checkouts stay trusted beside it.
trusted=/usr/local/share/ca-certificates/licensetools-ems-$(openssl x509 -in "$cert" -noout -fingerprint -sha256 | cut -d= -f2 | tr -d :).crt
if ! cmp -s "$cert" "$trusted"; then
  cp "$cert" "$trusted"
  update-ca-certificates >/dev/null 2>&1
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
fi

if [ $# -ge 1 ]; then
  exec python3 "$dir/ems_server.py" "$1" "$cert" "$key"
fi
