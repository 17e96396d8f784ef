// Stand-in for the app's back-end web API (not available here): the in-memory state and its seed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AppAviationForm.Server;

public class Person { public long PerssonID; public string FirstName, Family, UserName; }
public class User { public string UserName, Password, Email, NicName; public Person P; }
public class Holder
{
    public int Id, SematID, DepaID, CatLevel;
    public int? Parent;
    public string SematName, DepaName;
    public Person P;
    public string FullName => SematName + " - " + P.FirstName + " " + P.Family;
}
// Kind: 0 received, 1 sent, 2 received archive, 3 unsent.
public class Folder { public int Id, HolderId, Kind; public string Name, Icon, Table; }
public class Msg
{
    public long Id;
    public int Sender;
    public string Subj, Body, SendTo, SendToID;
    public DateTime Created;
    public DateTime? Du;
    public bool IsSend = true;
}
public class Loop { public long Id, MsgId; public int HolderId; public DateTime Created; public DateTime? Read; public bool Archive; }
public class Attach { public long Id, MsgId; public string Title, Text; public string Url => $"/UploadFiles/MessageContent/{Id}.docx"; }
public class UserTask { public int Id; public string User, Task; public DateTime Start; public DateTime? End; }
public class UserLog
{
    public int UserLogID { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string DeviceSerialNo { get; set; }
    public string DeviceIMEI { get; set; }
    public string UserName { get; set; }
    public string TokenFCM { get; set; }
}

public class Store
{
    public const int CompanyID = 1;
    public readonly DateTime T0;
    public readonly Random Rnd = new(1);
    public readonly List<User> Users = new();
    public readonly List<Holder> Holders = new();
    public readonly List<Folder> Folders = new();
    public readonly List<Msg> Msgs = new();
    public readonly List<Loop> Loops = new();
    public readonly List<Attach> Attaches = new();
    public readonly List<UserTask> Tasks = new();
    public readonly List<UserLog> Logs = new();
    public readonly Dictionary<string, string[]> Lookups = new()
    {
        ["MSGAhamiat"] = new[] { "عادی", "مهم", "خیلی مهم" },
        ["MSGTabaghe"] = new[] { "عادی", "محرمانه", "سری" },
        ["MSGArjah"] = new[] { "عادی", "فوری", "آنی" },
    };
    public readonly Dictionary<string, byte[]> Files = new();
    public string AndroidVer = "1.2.0.0";

    static readonly string[] Depas = { "دفتر مدیرعامل", "عملیات پرواز", "فنی و مهندسی", "امور مالی", "منابع انسانی", "بازرگانی" };
    static readonly string[] Fields = { "دفتر مدیرعامل", "عملیات پرواز", "فنی", "مالی", "منابع انسانی", "بازرگانی" };
    static readonly string[] Titles = { "کارشناس", "کارشناس ارشد", "کاردان", "مسئول", "رئیس گروه" };
    static readonly string[] Firsts = { "محمد", "زهرا", "حسین", "فاطمه", "رضا", "مریم", "مهدی", "نرگس", "امیر", "لیلا", "حمید", "نازنین" };
    static readonly string[] Families = { "احمدی", "کریمی", "حسینی", "موسوی", "جعفری", "صادقی", "نوری", "کاظمی", "رحیمی", "قاسمی" };

    public Store()
    {
        var n = DateTime.Now;
        T0 = new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, 0, DateTimeKind.Local);
        var ali = new Person { PerssonID = 1, FirstName = "علی", Family = "رضایی", UserName = "ali" };
        var sara = new Person { PerssonID = 2, FirstName = "سارا", Family = "محمدی", UserName = "sara" };
        Users.Add(new User { UserName = "ali", Password = "123456", Email = "ali@example.com", NicName = "مهندس رضایی", P = ali });
        Users.Add(new User { UserName = "sara", Password = "654321", Email = "sara@example.com", NicName = "خانم محمدی", P = sara });
        // Level 1: one head per department (ids 1, 3, 4, 5, 6, 7); level 2: id 2 and ids 8..60.
        int[] heads = { 1, 4, 5, 3, 6, 7 };
        Person Other(int id) => new Person { PerssonID = id, FirstName = id == 20 ? "جان" : Firsts[id % 12], Family = id == 20 ? "O'Neil" : Families[id % 10] };
        for (int id = 1; id <= 60; id++)
        {
            int d = id == 1 ? 0 : id == 2 ? 2 : id == 3 ? 3 : id <= 7 ? new[] { 1, 2, 4, 5 }[id - 4] : id % 6;
            bool head = heads[d] == id;
            Holders.Add(new Holder
            {
                Id = id, SematID = 100 + id, DepaID = d + 1, DepaName = Depas[d], CatLevel = head ? 1 : 2, Parent = head ? null : heads[d],
                SematName = id == 1 ? "مدیر عامل" : id == 2 ? "مشاور فنی" : head ? "مدیر " + Fields[d] : Titles[id % 5] + " " + Fields[d],
                P = id == 1 || id == 2 ? ali : id == 3 ? sara : Other(id),
            });
            string[] names = { "دریافتی", "ارسالی", "بایگانی دریافتی", "ارسال نشده" }, icons = { "inbox.png", "send.png", "IN_Arc", "OU_Not" };
            for (int k = 0; k < 4; k++)
                Folders.Add(new Folder { Id = (id - 1) * 4 + k + 1, HolderId = id, Kind = k, Name = names[k], Icon = icons[k], Table = k % 2 == 0 ? "MessageLoop" : "Message" });
        }
        Send(3, new[] { 1 }, "گزارش عملکرد ماهانه", "گزارش عملکرد ماه گذشته واحد مالی پیوست است.", -120, -48, -96);
        Attaches.Add(new Attach { Id = 1, MsgId = 1, Title = "گزارش عملکرد ماهانه", Text = "درآمد پروازها نسبت به ماه قبل ده درصد افزایش یافت و هزینه‌های نگهداری ثابت ماند." });
        Send(3, new[] { 1 }, "درخواست مرخصی", "لطفاً با مرخصی سه روزه اینجانب از هفته آینده موافقت فرمایید.", -48, 72, null);
        Send(1, new[] { 3 }, "دستور جلسه هماهنگی پرواز", "جلسه هماهنگی برنامه پروازهای هفته آینده فردا ساعت ۱۰ برگزار می‌شود.", -24, null, null);
        Send(5, new[] { 2 }, "گزارش بازرسی فنی هواپیما", "نتیجه بازرسی دوره‌ای هواپیماها برای بررسی ارسال می‌شود.", -20, 120, null);
        Send(2, new[] { 3, 5 }, "برنامه آموزش ایمنی", "دوره آموزش ایمنی پرواز برای همه کارکنان برگزار می‌شود.", -10, null, -5);
        Loops[^1].Read = null;
        Send(4, new[] { 1 }, "بخشنامه ساعات کاری", "ساعات کاری از ابتدای ماه آینده از ۷ تا ۱۵ خواهد بود.", -144, null, -140);
        Loops[^1].Archive = true;
        Msgs.Add(new Msg { Id = 7, Sender = 1, Subj = "پیش‌نویس بودجه سال آینده", Body = "پیش‌نویس بودجه هنوز کامل نشده است.", SendTo = "", SendToID = "", Created = T0.AddHours(-3), IsSend = false });
        var r = new Random(5);
        foreach (var (ext, len) in new[] { ("apk", 6144), ("rar", 5120) })
        {
            var b = new byte[len];
            r.NextBytes(b);
            b[0] = (byte)'P'; b[1] = (byte)'K';
            Files["com.example.AppAviationForm." + ext] = b;
        }
    }

    // Stores a sent message and one delivery per recipient; times are hours from the seed time (or now when null).
    public Msg Send(int sender, IEnumerable<int> to, string subj, string body, int? createdH, int? dueH, int? readH, string sendTo = null)
    {
        var created = createdH is int c ? T0.AddHours(c) : DateTime.Now;
        var ids = to.Distinct().ToList();
        var m = new Msg
        {
            Id = Msgs.Count == 0 ? 1 : Msgs.Max(x => x.Id) + 1, Sender = sender, Subj = subj, Body = body, Created = created,
            Du = dueH is int d ? T0.AddHours(d) : null,
            SendToID = ";" + string.Join(";", ids) + ";", SendTo = sendTo ?? ";" + string.Join(";", ids.Select(i => Holder(i).FullName)) + ";",
        };
        Msgs.Add(m);
        foreach (var i in ids)
            Loops.Add(new Loop { Id = Loops.Count + 1, MsgId = m.Id, HolderId = i, Created = created, Read = readH is int h ? T0.AddHours(h) : null });
        return m;
    }

    public Holder Holder(int id) => Holders.FirstOrDefault(h => h.Id == id);
    public User User(string name) => Users.FirstOrDefault(u => string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase));

    static readonly PersianCalendar PC = new();
    public static string PDate(DateTime? d) => d is DateTime t ? $"{PC.GetYear(t)}/{PC.GetMonth(t):00}/{PC.GetDayOfMonth(t):00} {t:HH:mm}" : null;
}
