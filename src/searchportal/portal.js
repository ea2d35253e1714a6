// 管理后台共用脚本：对话框（iframe）、刷新列表、按类型显示字段
function OpenFrame(url) {
    var box = document.getElementById('frameBox');
    if (!box) {
        box = document.createElement('div');
        box.id = 'frameBox';
        box.style.cssText = 'position:fixed;left:5%;top:5%;width:90%;height:85%;background:#fff;border:1px solid #888;';
        box.innerHTML = '<a href="javascript:CloseFrame()" style="float:right">关闭</a>'
            + '<iframe id="frameDialog" style="width:100%;height:95%;border:0"></iframe>';
        document.body.appendChild(box);
    }
    document.getElementById('frameDialog').src = url;
    box.style.display = 'block';
}
function CloseFrame() {
    var box = document.getElementById('frameBox');
    if (box) box.style.display = 'none';
}
function Refresh() {
    location.replace(location.pathname + location.search);
}
function Menu_Edit(uid, kid) {
    OpenFrame('Member_MenuEdit.aspx?uid=' + uid + '&kid=' + kid);
}
function Toggle(id, show) {
    var e = document.getElementById(id);
    if (e) e.style.display = show ? '' : 'none';
}
function ShowContent(type) {
    Toggle('textFields', type != 'news');
    Toggle('newsFields', type == 'news');
}
function ShowType(type) {
    Toggle('keyFields', type == 'click');
    Toggle('urlFields', type == 'view');
}
