#!/usr/bin/env bash
# 启动程序:业务服务器替身在 127.0.0.1:PORT 上运行,然后在Mono下打开登录窗口。
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8090}
dotnet build ZENLEREX.sln -v q -nologo
mono stubs/ZENLEREX.Server/bin/Debug/net48/ZENLEREX.Server.exe "$PORT" data &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
cd ZENLEREX.Win.LoginDesktop/bin/Debug/net48
export LANG=zh_CN.UTF-8
MONO_IOMAP=all mono ZENLEREX.Win.LoginDesktop.exe
