#!/usr/bin/env bash
# Starts the site with start.sh on a free port, checks the pages with curl, stops it.
cd "$(dirname "$0")/.."
port=18080
while (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null || (echo > /dev/tcp/127.0.0.1/$((port + 1))) 2>/dev/null; do
  port=$((port + 2))
done
site="http://127.0.0.1:$port"
log=$(mktemp)
PORT=$port ./start.sh > "$log" 2>&1 &
pid=$!
trap 'kill $pid; wait $pid; rm -f "$log"' EXIT
# The first request compiles App_Code and the page: wait for a reply from Mono, not from nginx alone.
for i in $(seq 60); do
  code=$(curl -s -m 120 -o /dev/null -w '%{http_code}' "$site/SystemFinger.aspx")
  case $code in 000|502|504) sleep 2 ;; *) break ;; esac
done
pass=0 fail=0
# check NAME PATH [CURL ARGS] -- PATTERN...: each extended regex must match the reply; one that starts with ! must not.
check() {
  local name=$1 url=$2 args=() body p
  shift 2
  while [ "$1" != -- ]; do args+=("$1"); shift; done
  shift
  body=$(curl -s -m 120 "${args[@]}" "$site$url")
  for p in "$@"; do
    if [ "${p:0:1}" = '!' ]; then
      grep -qE -- "${p:1}" <<< "$body" || continue
      echo "FAIL $name: the reply holds ${p:1}"
    else
      grep -qE -- "$p" <<< "$body" && continue
      echo "FAIL $name: the reply lacks $p"
    fi
    fail=$((fail + 1))
    return
  done
  echo "ok   $name"
  pass=$((pass + 1))
}

up=$(($(cut -d. -f1 /proc/uptime) / 60))
check "server overview from a link" /SystemFinger.aspx -H "Referer: $site/" -- \
  "lbPort\">$port<" "lbCpuNum\">$(nproc)<" 'lbTimeOut">[1-9][0-9]*秒<' 'lbLogicDriver">/' \
  "lbServerLastStartToNow\">($up|$((up + 1)))分钟<" \
  '<ol class="breadcrumb"><li>.*I/Main.aspx.*<a href=.SystemFinger.aspx.>服务器信息总览</a></li><li><a href=./manage/Help.aspx\?id=72'
check "server overview without a referrer" /SystemFinger.aspx -- \
  '错误的Url或非法的请求' '!lbPort' '!breadcrumb'

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
