<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebApp.Apps.DaZhuanPan.Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title>幸运大转盘</title>
    <script type="text/javascript">
<%= zp_conf %>
        var player = 'openid=<%= HttpUtility.UrlEncode(openid) %>&weixinid=<%= HttpUtility.UrlEncode(weixinid) %>&appid=<%= appid %>';
        function post(url, data, done) {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', url, true);
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () { done(JSON.parse(xhr.responseText)); };
            xhr.send(data);
        }
        function title(type) {
            return type == 1 ? p_t1 : type == 2 ? p_t2 : p_t3;
        }
        function Draw() {
            post('DoIt.aspx', player, function (r) {
                var text = r.error == 'invalid' ? '您的抽奖次数已用完' : r.error == 'noone' ? '奖品已抽完'
                    : r.success == 'true' ? '恭喜您抽中 ' + title(r.prizetype) + '，SN：' + r.sn : '很遗憾，没有中奖';
                document.getElementById('result').innerHTML = text;
                document.getElementById('winForm').style.display = r.success == 'true' ? '' : 'none';
            });
        }
        function Send() {
            var f = document.getElementById('winForm');
            post('Dzp_Ok.aspx', player + '&realname=' + encodeURIComponent(f.realname.value) + '&tel=' + encodeURIComponent(f.tel.value),
                function () { document.getElementById('result').innerHTML = '已登记，请等待领奖通知'; f.style.display = 'none'; });
            return false;
        }
    </script>
</head>
<body>
    <h2>幸运大转盘</h2>
    <p>奖项：<script type="text/javascript">document.write(typeof p_t1 == 'undefined' ? '暂未设置' : p_t1 + '（' + p_n1 + '）、' + p_t2 + '（' + p_n2 + '）、' + p_t3 + '（' + p_n3 + '）');</script></p>
    <button type="button" onclick="Draw()">开始抽奖</button>
    <p id="result"></p>
    <form id="winForm" style="display:none" onsubmit="return Send()">
        姓名 <input name="realname" /> 电话 <input name="tel" />
        <button type="submit">提交</button>
    </form>
</body>
</html>
