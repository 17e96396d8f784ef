// Stand-in for the app's back-end web API (not available here): every endpoint the app calls, answered from
// the in-memory Store of each created app, whatever the Host header says (proxy-form requests included).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace AppAviationForm.Server;

public static class ServerApp
{
    static readonly JsonSerializerOptions J = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--urls");
        string url = i >= 0 && i + 1 < args.Length ? args[i + 1]
            : args.Where(a => a.StartsWith("--urls=")).Select(a => a[7..]).FirstOrDefault()
            ?? args.FirstOrDefault(a => a.StartsWith("http"))
            ?? Environment.GetEnvironmentVariable("ASPNETCORE_URLS") ?? "http://127.0.0.1:5080";
        var app = Create(url);
        app.Start();
        Console.WriteLine("Server listening on " + string.Join(", ", app.Urls));
        app.WaitForShutdown();
    }

    public static WebApplication Create(string url)
    {
        var b = WebApplication.CreateSlimBuilder();
        b.WebHost.UseUrls(url);
        b.Logging.SetMinimumLevel(LogLevel.Warning);
        b.Services.ConfigureHttpJsonOptions(o => { o.SerializerOptions.PropertyNamingPolicy = null; o.SerializerOptions.Encoder = J.Encoder; });
        var app = b.Build();
        var s = new Store();
        var gate = new SemaphoreSlim(1);
        app.Use(async (c, next) => { await gate.WaitAsync(); try { await next(); } finally { gate.Release(); } });
        Map(app, s);
        return app;
    }

    static string Q(HttpRequest r, string k) => r.Query[k].ToString();
    static int? QI(HttpRequest r, string k) => int.TryParse(Q(r, k), out var v) ? v : null;
    static IResult Json(object o, int code = 200) => Results.Json(o, J, statusCode: code);

    static void Map(WebApplication app, Store s)
    {
        app.MapPost("/Account/LoginExt", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            string name = f["UserName"], pass = f["Password"];
            var u = s.User(name);
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pass)) return Json(new { status = "نام کاربری و رمز عبور را وارد کنید" });
            if (u == null || u.Password != pass) return Json(new { status = "نام کاربری یا رمز عبور اشتباه است" });
            return Json(new { status = "" });
        });
        app.MapPost("/Account/LogOffExt", () => Results.Ok());

        app.MapPost("/api/UserLogs", (UserLog l) =>
        {
            l.UserLogID = s.Logs.Count + 1;
            s.Logs.Add(l);
            return Json(l, 201);
        });
        app.MapGet("/api/UserLogs", () => Json(s.Logs.ToList()));

        app.MapPost("/api/ResetPassword", (HttpRequest r) =>
        {
            var u = s.Users.FirstOrDefault(x => x.Email.Equals(Q(r, "Email").Trim(), StringComparison.OrdinalIgnoreCase));
            if (u == null) return Results.NotFound();
            u.Password = s.Rnd.Next(100000, 1000000).ToString();
            return Results.Ok();
        });

        app.MapGet("/api/AppMobilesByAppName", (HttpRequest r) => Q(r, "AppName").Equals("AUT", StringComparison.OrdinalIgnoreCase)
            ? Json(new { id = 1, AppName = "AUT", s.AndroidVer })
            : Results.NotFound());

        app.MapGet("/Admin/UserMobile/SematIntListDataJson", (HttpRequest r) =>
            Json(s.Holders.Where(h => h.P.UserName != null && h.P.UserName.Equals(Q(r, "UserName"), StringComparison.OrdinalIgnoreCase)).Select(h => HolderRow(s, h)).ToList()));
        app.MapGet("/api/GetSemat_PerssonByCompany", (HttpRequest r) =>
            Json(QI(r, "CompanyID") == Store.CompanyID ? s.Holders.Select(h => HolderRow(s, h)).ToList() : new List<object>()));
        app.MapGet("/api/GoodCategories", (HttpRequest r) =>
        {
            try { return Json(OData.Apply(s.Holders.Select(h => JsonSerializer.SerializeToElement(HolderRow(s, h), J)), r.Query)); }
            catch (FormatException e) { return Results.BadRequest(new { Message = e.Message }); }
        });
        app.MapGet("/api/GoodCategories/{id:int}", (int id) => s.Holder(id) is Holder h ? Json(HolderRow(s, h)) : Results.NotFound());

        app.MapGet("/api/KTBLJson", (HttpRequest r) =>
        {
            string t = Q(r, "TableName"), i = Q(r, "IconText");
            return Json(s.Folders.Where(f => f.HolderId == QI(r, "Semat_PerssonID")
                    && (t == "" || f.Table.Equals(t, StringComparison.OrdinalIgnoreCase)) && (i == "" || f.Icon.Equals(i, StringComparison.OrdinalIgnoreCase)))
                .Select(f => new { TBLSematID = f.Id, Semat_PerssonID = f.HolderId, IconText = f.Icon, MSGTypeName = f.Name, TableName = f.Table }).ToList());
        });

        app.MapGet("/api/MainTBLJson", (HttpRequest r) =>
        {
            var f = s.Folders.FirstOrDefault(x => x.Id == QI(r, "TBLSematID"));
            var hid = QI(r, "Semat_PerssonID");
            if (f == null || hid != null && hid != f.HolderId) return Results.NotFound();
            var search = Q(r, "SearchString").Trim();
            int page = Math.Max(1, QI(r, "page") ?? 1);
            var rows = f.Kind is 0 or 2
                ? s.Loops.Where(l => l.HolderId == f.HolderId && l.Archive == (f.Kind == 2)).Select(l => (m: s.Msgs.First(m => m.Id == l.MsgId), l))
                : s.Msgs.Where(m => m.Sender == f.HolderId && m.IsSend == (f.Kind == 1)).Select(m => (m, l: (Loop)null));
            return Json(rows.Where(x => x.m.Subj.Contains(search, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(x => x.l?.Created ?? x.m.Created).ThenByDescending(x => x.m.Id)
                .Skip((page - 1) * 20).Take(20).Select(x => MessageRow(s, x.m, x.l, false)).ToList());
        });

        app.MapGet("/api/ViewMessageJson", (HttpRequest r) =>
        {
            var m = s.Msgs.FirstOrDefault(x => x.Id == QI(r, "MessageID"));
            var lid = QI(r, "MessageLoopID");
            var l = lid == null ? null : s.Loops.FirstOrDefault(x => x.Id == lid && x.MsgId == m?.Id);
            if (m == null || lid != null && l == null) return Results.NotFound();
            if (l != null) l.Read ??= DateTime.Now;
            return Json(MessageRow(s, m, l, true));
        });

        foreach (var (p, names) in s.Lookups)
            app.MapGet($"/api/{p}s", () => Json(names.Select((n, i) => new Dictionary<string, object>
            {
                [p + "ID"] = i + 1, [p + "Name"] = n,
            }).ToList()));

        app.MapPost("/api/NewMessageMobile", (HttpRequest r) =>
        {
            List<int> Ids(string k) => Q(r, k).Split(';', ',').Select(x => int.TryParse(x, out var v) ? s.Holder(v) : null).Where(h => h != null).Select(h => h.Id).ToList();
            var to = Ids("SendToID");
            var from = s.Holder(QI(r, "Semat_PerssonID") ?? 0);
            if (to.Count == 0) return Results.BadRequest(new { Message = "گیرنده‌ای انتخاب نشده است" });
            if (from == null) return Results.BadRequest(new { Message = "فرستنده نامعتبر است" });
            var m = s.Send(from.Id, to, Q(r, "Subj"), Q(r, "Body"), null, null, null, Q(r, "SendTo") is var st && st != "" ? st : null);
            // The copy recipients get a delivery too, outside the message's SendToID.
            foreach (var c in Ids("SendTo_CCID").Except(to))
                s.Loops.Add(new Loop { Id = s.Loops.Count + 1, MsgId = m.Id, HolderId = c, Created = m.Created });
            return Json(new { MessageID = m.Id, m.SendTo, m.SendToID });
        });

        app.MapPost("/api/SubmitUserTask", (HttpRequest r) =>
        {
            string u = Q(r, "U_BarCode"), t = Q(r, "T_BarCode");
            if (u == "") u = Q(r, "UserName");
            if (u == "" || t == "") return Results.BadRequest("BarCode?");
            var open = s.Tasks.FirstOrDefault(x => x.User == u && x.Task == t && x.End == null);
            if (open != null)
            {
                open.End = DateTime.Now;
                return Results.Text($"End #{open.Id} {u} {t} {Store.PDate(open.End)}");
            }
            var n = new UserTask { Id = s.Tasks.Count + 1, User = u, Task = t, Start = DateTime.Now };
            s.Tasks.Add(n);
            return Results.Text($"Start #{n.Id} {u} {t} {Store.PDate(n.Start)}");
        });

        app.MapGet("/api/AspNetUserSingle", (HttpRequest r) => s.User(Q(r, "UserName")) is User u ? Json(UserRow(u)) : Results.NotFound());
        app.MapPost("/api/UpdateUserProfile", (HttpRequest r, ProfileIn p) =>
        {
            var u = s.User(Q(r, "UserName"));
            if (u == null) return Results.NotFound();
            u.P.FirstName = p.FirstName ?? u.P.FirstName;
            u.P.Family = p.LastName ?? u.P.Family;
            u.NicName = p.NicName ?? u.NicName;
            return Json(UserRow(u));
        });

        app.MapGet("/UploadFiles/Apps/{name}", (string name) =>
            s.Files.TryGetValue(name, out var b) ? Results.File(b, name.EndsWith(".apk") ? "application/vnd.android.package-archive" : "application/x-rar-compressed", name) : Results.NotFound());
        app.MapGet("/UploadFiles/MessageContent/{name}", (string name) =>
        {
            var a = s.Attaches.FirstOrDefault(x => x.Url.Replace(".docx", ".html").EndsWith("/" + name));
            if (a == null) return Results.NotFound();
            string t = WebUtility.HtmlEncode(a.Title);
            return Results.Content($"<!DOCTYPE html><html dir=\"rtl\"><head><meta charset=\"utf-8\"><title>{t}</title></head><body><h1>{t}</h1><p>{WebUtility.HtmlEncode(a.Text)}</p></body></html>", "text/html; charset=utf-8");
        });
    }

    public class ProfileIn { public string FirstName { get; set; } public string LastName { get; set; } public string NicName { get; set; } }

    static object HolderRow(Store s, Holder h) => new
    {
        id = h.Id, h.FullName, h.CatLevel, Parent_id = h.Parent, IsService = (bool?)null, Semat_PerssonID = h.Id, Store.CompanyID,
        h.DepaID, h.DepaName, h.SematName, h.P.FirstName, h.P.Family, SN_PN = h.FullName,
        Semat = new { h.SematName }, Persson = new { h.P.FirstName, h.P.Family },
    };

    static object UserRow(User u) => new { u.UserName, u.Email, u.P.FirstName, LastName = u.P.Family, u.NicName, ImageUrl = (string)null };

    static object MessageRow(Store s, Msg m, Loop l, bool view)
    {
        var att = s.Attaches.Where(a => a.MsgId == m.Id).ToList();
        var read = l != null ? l.Read : s.Loops.Where(x => x.MsgId == m.Id && x.Read != null).Min(x => x.Read);
        return new
        {
            MessageLoopID = l?.Id, MessageID = m.Id, m.Subj, m.Body, Sender = s.Holder(m.Sender)?.FullName, m.SendToID,
            MessageCreatedPDate = Store.PDate(m.Created), ReadDate = read, DuDate = m.Du,
            MessageAttachesSub = view ? att.Select(a => new { FileContentURL = a.Url }).ToList() : null,
        };
    }
}
