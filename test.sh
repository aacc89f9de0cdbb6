#!/bin/sh
# Builds, starts the site and runs the tests against it.
set -e
cd "$(dirname "$0")"
./setup.sh
./start.sh
dotnet test tests/TFS.Tests.csproj
