#!/usr/bin/env bash
# Starts the site with start.sh on a free port, checks the pages with curl, stops it.
cd "$(dirname "$0")/.."
port=18080
while (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null || (echo > /dev/tcp/127.0.0.1/$((port + 1))) 2>/dev/null; do
  port=$((port + 2))
done
site="http://127.0.0.1:$port"
# An empty registry: a Windows without the Internet Explorer key.
reg=$(mktemp -d)
PORT=$port MONO_REGISTRY_PATH=$reg ./start.sh &
pid=$!
trap 'kill $pid; wait $pid; rm -rf "$reg"' EXIT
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
  'lbIEVer">未检测到<' \
  '<ol class="breadcrumb"><li>.*I/Main.aspx.*<a href=.SystemFinger.aspx.>服务器信息总览</a></li><li><a href=./manage/Help.aspx\?id=72'
check "server overview without a referrer" /SystemFinger.aspx -- \
  '错误的Url或非法的请求' '!lbPort' '!breadcrumb'

# src/App_Data/Node.xml: 1 新闻中心 (models 1) > 2 公司新闻 (1,2) > 3 "R&D <动态>" (1); 1 > 4 行业资讯 (none);
# 5 关于我们 (none, NodeType 2) > 6 联系方式 (1); 7 产品展示 (2,12). Model 1 is an article model, 2 and 12 are not.
check "node picker, tree with checkboxes" '/SystemList.aspx?nid=1&type=check' -- \
  'title="根节点"[^>]*>示例网站</a>' "SetNode\('Item_1','1','新闻中心'\)\"  value" \
  "SetNode\('Item_2','2','新闻中心&gt;&gt;公司新闻'\)\"  value" \
  "SetNode\('Item_5','5','关于我们'\)\" disabled=\"disabled\"" "SetNode\('Item_7','7','产品展示'\)\" disabled=\"disabled\"" \
  'relName="R&amp;D &lt;动态' '<span>R&amp;D &lt;动态&gt;</span>' '!<动态>' \
  "SetNode\('Item_3','3','新闻中心&gt;&gt;公司新闻&gt;&gt;R&amp;D " '!Item_6' '!id="nodeTBT"'
# Clicking a node's text posts the form back: the tree is built again, not added to one kept in view state.
form=(-d __EVENTTARGET=tvNav --data-urlencode '__EVENTARGUMENT=sel|0_0')
for f in $(curl -s "$site/SystemList.aspx?nid=1&type=check" | grep -o '<input type="hidden" name="[^"]*" id="[^"]*" value="[^"]*"' |
  sed 's/.*name="\([^"]*\)".*value="\([^"]*\)"/\1=\2/' | grep -v '^__EVENT[TA]'); do form+=(--data-urlencode "$f"); done
check "node picker, tree after a postback" '/SystemList.aspx?nid=1&type=check' "${form[@]}" -- \
  'id="tvNav_0_txt"' '!id="tvNav_1_txt"' 'id="Item_3"' '!Exception'
check "node picker, tree with links" '/SystemList.aspx?nid=1&type=link' -- \
  '示例网站</a>' 'id="Item_3" type="checkbox" onclick="SetNode\(' '!relName'
line='<img src="/Images/TreeLineImages/tree_line4.gif" border="0" width="19" height="20" />'
t='<img src="/Images/TreeLineImages/t.gif" border="0" />'
check "node picker, nodes of one model" '/SystemList.aspx?ModelID=1&type=check' -- \
  "<div>$t<input name=\"Item\" id=\"Item_0_1\" type=\"checkbox\" onclick=\"SetNode\(this,1\)\"" \
  "<div>$line$t<input name=\"Item\" id=\"Item_1_2\"" "<div>$line$line$t<input name=\"Item\" id=\"Item_2_3\"" \
  'id="Item_5_6"' '<span>R&amp;D &lt;动态&gt;</span>' '!Item_[0-9]*_[47]"' 'value="确定"' '!示例网站'
check "node picker, empty model id" '/SystemList.aspx?ModelID=' -- 'id="nodeTBT"' '!Item_' '!确定' '!Exception'

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
