#!/usr/bin/env bash
# Starts the site (./start.sh), reloads mfdb with the schema, the sign-in stand-in's users and tests/data.sql,
# runs the xunit tests over HTTP, then stops what start.sh started.
set -euo pipefail
cd "$(dirname "$0")"
stop() {
    while read -r strWhat strPid strCluster; do
        case $strWhat in
            fastcgi|nginx) kill "$strPid" 2>/dev/null || true ;;
            postgres) pg_ctlcluster "$strPid" "$strCluster" stop || true ;;
        esac
    done < .run/started
}
./start.sh
trap stop EXIT
export PGPORT=$(pg_lsclusters -h | head -n 1 | awk '{print $3}')
db/load.sh db/schema.sql stubs/SignIn/users.sql tests/data.sql
dotnet test tests/Tests.csproj -nologo
