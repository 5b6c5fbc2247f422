#!/usr/bin/env bash
# Builds every project and runs the tests: a site of its own on a fresh database (fixedassets_test,
# port 8090) for the tests that go through it, stopped again at the end.
set -e -o pipefail
cd "$(dirname "$0")"
export FA_DB=fixedassets_test FA_PORT=8090
FA_FRESH=1 ./start.sh
trap './start.sh stop' EXIT
FA_URL=http://localhost:8090/ FA_SITE=$PWD/.run/fixedassets_test/site dotnet test tests/FixedAssets.Tests 2>&1 | tee .run/test.log
