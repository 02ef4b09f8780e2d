#!/usr/bin/env bash
# Starts Debian's Dovecot on 127.0.0.1 with the accounts in imap/users, on a fresh temporary folder.
# Usage: scripts/imap-server.sh [start|stop]   (IMAP_PORT, default 10143; IMAP_DIR, default /tmp/ews2ews-imap)
set -euo pipefail
conf="$(cd "$(dirname "$0")/../imap" && pwd)"
dir="${IMAP_DIR:-/tmp/ews2ews-imap}"
port="${IMAP_PORT:-10143}"
if [ -f "$dir/dovecot.conf" ]; then
  doveadm -c "$dir/dovecot.conf" stop 2>/dev/null || true
fi
[ "${1:-start}" = stop ] && exit 0
rm -rf "$dir"
mkdir -p "$dir/run" "$dir/state" "$dir/mail"
chmod 777 "$dir/mail"
sed -e "s|@DIR@|$dir|g" -e "s|@CONF@|$conf|g" -e "s|@PORT@|$port|g" "$conf/dovecot.conf" > "$dir/dovecot.conf"
dovecot -c "$dir/dovecot.conf"
for _ in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && { echo "IMAP server on 127.0.0.1:$port"; exit 0; }
  sleep 0.1
done
echo "IMAP server did not start; see $dir/dovecot.log" >&2
exit 1
