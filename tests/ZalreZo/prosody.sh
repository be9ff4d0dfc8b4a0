#!/bin/bash
# Runs Debian's prosody (apt-get install prosody) for the Jabber test: XMPP on 127.0.0.1:PORT, domain "localhost",
# plain auth allowed without TLS, data and log in DIR, one account per user:password argument.
# Usage: prosody.sh DIR PORT user:password...   (prosody stays in the foreground; stop it by killing this process)
# A message to an account that is not online is kept in DIR/data/localhost/offline/<user>.list.
set -e
dir=$1 port=$2
shift 2
mkdir -p "$dir/data"
cat > "$dir/prosody.cfg.lua" <<CFG
data_path = "$dir/data"
certificates = "$dir/data"
run_as_root = true
interfaces = { "127.0.0.1" }
c2s_ports = { $port }
modules_enabled = { "saslauth" }
modules_disabled = { "s2s" }
c2s_require_encryption = false
allow_unencrypted_plain_auth = true
authentication = "internal_plain"
log = { debug = "$dir/prosody.log" }
VirtualHost "localhost"
CFG
for up in "$@"; do
    prosodyctl --config "$dir/prosody.cfg.lua" register "${up%%:*}" localhost "${up#*:}" 2>/dev/null
done
exec prosody -F --config "$dir/prosody.cfg.lua"
