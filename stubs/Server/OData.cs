// Stand-in for the app's back-end web API (not available here): the OData query subset GoodCategories answers
// ($filter terms joined by "and", $orderby, $skip, $top; other keys are ignored).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;

namespace AppAviationForm.Server;

public static class OData
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static List<JsonElement> Apply(IEnumerable<JsonElement> rows, IQueryCollection q)
    {
        var f = q["$filter"].ToString().Trim();
        if (f != "")
            foreach (var t in Split(f))
                rows = rows.Where(Term(t)).ToList();
        var o = q["$orderby"].ToString().Trim();
        if (o != "")
        {
            IOrderedEnumerable<JsonElement> s = null;
            foreach (var k in o.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var w = k.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                bool desc = w.Length > 1 && w[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<JsonElement, object> key = r => Get(r, w[0]);
                s = s == null ? (desc ? rows.OrderByDescending(key, Cmp.I) : rows.OrderBy(key, Cmp.I))
                    : (desc ? s.ThenByDescending(key, Cmp.I) : s.ThenBy(key, Cmp.I));
            }
            rows = s ?? rows;
        }
        // A $skip or $top that does not parse as an integer is silently ignored here, whereas
        // OData answers such a query with an error.
        if (int.TryParse(q["$skip"], out var skip)) rows = rows.Skip(skip);
        if (int.TryParse(q["$top"], out var top)) rows = rows.Take(top);
        return rows.ToList();
    }

    // Splits on " and " outside quoted literals (a doubled quote toggles twice, so it stays inside).
    static List<string> Split(string f)
    {
        var parts = new List<string>();
        int st = 0;
        bool inQ = false;
        for (int i = 0; i < f.Length; i++)
        {
            if (f[i] == '\'') inQ = !inQ;
            else if (!inQ && string.Compare(f, i, " and ", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
            {
                parts.Add(f[st..i].Trim());
                st = i + 5;
                i += 4;
            }
        }
        parts.Add(f[st..].Trim());
        return parts;
    }

    static Func<JsonElement, bool> Term(string t)
    {
        var m = Regex.Match(t, @"^substringof\(\s*('.*')\s*,\s*(\w+)\s*\)$", RegexOptions.IgnoreCase);
        if (m.Success)
        {
            var s = (string)Lit(m.Groups[1].Value);
            var f = m.Groups[2].Value;
            return r => Get(r, f) is object v && Convert.ToString(v, Inv).Contains(s, StringComparison.OrdinalIgnoreCase);
        }
        m = Regex.Match(t, @"^(\w+)\s+(eq|ne)\s+(.+)$", RegexOptions.IgnoreCase);
        if (!m.Success) throw new FormatException("Unsupported $filter term: " + t);
        var (field, op, val) = (m.Groups[1].Value, m.Groups[2].Value.ToLowerInvariant(), Lit(m.Groups[3].Value.Trim()));
        return r =>
        {
            var v = Get(r, field);
            bool eq = v == null || val == null ? v == val : Cmp.I.Compare(v, val) == 0;
            return op == "eq" ? eq : !eq;
        };
    }

    static object Lit(string s)
    {
        if (s.Length >= 2 && s[0] == '\'' && s[^1] == '\'') return s[1..^1].Replace("''", "'");
        if (s == "null") return null;
        // Unlike OData, true and false are not literals here, so a term such as IsService eq true
        // throws and the GoodCategories endpoint answers 400.
        if (double.TryParse(s, NumberStyles.Float, Inv, out var d)) return d;
        throw new FormatException("Bad literal: " + s);
    }

    static object Get(JsonElement r, string field)
    {
        foreach (var p in r.EnumerateObject())
            if (p.Name.Equals(field, StringComparison.OrdinalIgnoreCase))
                return p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.Number => p.Value.GetDouble(),
                    JsonValueKind.True => true,
                    JsonValueKind.False => false,
                    _ => null,
                };
        return null;
    }

    sealed class Cmp : IComparer<object>
    {
        public static readonly Cmp I = new();
        public int Compare(object a, object b) =>
            a == null || b == null ? (a == null ? 0 : 1) - (b == null ? 0 : 1)
            : a is double x && b is double y ? x.CompareTo(y)
            : string.CompareOrdinal(Convert.ToString(a, Inv), Convert.ToString(b, Inv));
    }
}
