#!/usr/bin/env bash
# Loads SQL files into mfdb as role mf (port $PGPORT, else 5432): db/load.sh FILE...
set -euo pipefail
for f in "$@"; do
    PGPASSWORD=mf PGCLIENTENCODING=UTF8 PGOPTIONS="-c client_min_messages=warning" \
        psql -h 127.0.0.1 -p "${PGPORT:-5432}" -U mf -d mfdb -q -v ON_ERROR_STOP=1 -f "$f"
done
