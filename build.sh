#!/usr/bin/env bash
# Builds the web app (into 001_CMSWeb/src/CMSWeb/bin, the web root's bin) and the CMSWebDBCMS
# library with its example.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q 001_CMSWeb/src/CMSWeb/CMSWeb.csproj
dotnet build -nologo -v q 002_CMSWebDBCMS/CMSWebDBCMS.csproj
dotnet build -nologo -v q 002_CMSWebDBCMS/example/Example.csproj
