using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppAviationForm.Controls
{
    public class GeneralCode : ContentPage
    {
        /// <summary>
        /// Makes a value fit inside a single-quoted filter literal. Each quote is doubled first,
        /// then the whole value is percent-encoded, so O'Brien becomes O''Brien before encoding.
        /// Null is treated as an empty string. Callers add the surrounding quotes themselves, and
        /// only the value passes through here, not field or function names.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return Uri.EscapeDataString((value ?? "").Replace("'", "''"));
        }

        /// <summary>
        /// The host comes from App.TargetUrl, which App loads from the stored "TargetUrl" property.
        /// ParamTXT is appended unchanged, so it must already carry its own "?" or "/" and be
        /// encoded.
        /// </summary>
        public async Task<string> GetApiDataWithParamNumber(string ApiName, string ParamTXT)
        {
            using HttpClient client = new HttpClient();
            try
            {
                // App.TargetUrlH is placed before "://", so it supplies the scheme part of the
                // address.
                string FinalSTR = App.TargetUrlH + "://" + App.TargetUrl + "/api/" + ApiName + ParamTXT;
                // GetStringAsync throws on a non-success status, so an error status ends up in the
                // catch below rather than being returned as a body.
                var response = await client.GetStringAsync(FinalSTR);
                return response;
            }
            catch (Exception e1)
            {
                // The exception text comes back as an ordinary string, so a caller cannot tell it
                // apart from a response body by its type.
                return e1.Message;
            }
        }

        /// <summary>
        /// Builds the same URL shape as GetApiDataWithParamNumber, but reads the host from the
        /// stored properties on every call instead of from App.TargetUrl.
        /// </summary>
        public async Task<string> GetApiDataWithParam(string ApiName, string ParamTXT)
        {
            using HttpClient client = new HttpClient();
            try
            {
                // If the "TargetUrl" key is absent, the indexer throws KeyNotFoundException. The
                // catch below turns that into a returned message.
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName + ParamTXT);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Asks for rows where a field equals a text value. With FieldName "Code" and value A'1,
        /// the filter becomes Code eq 'A''1' before percent-encoding. FieldName itself is inserted
        /// unescaped.
        /// </summary>
        public async Task<string> GetApiDataEqual(string ApiName, string FieldName, string FieldValue)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string param = "?$filter=" + FieldName + " eq '" + EscapeFilterValue(FieldValue) + "'";
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName + param;
                var response = await client.GetStringAsync(FinalSTR);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Like GetApiDataEqual, but the value is written without quotes and without escaping, as
        /// for a numeric comparison such as Id eq 7.
        /// </summary>
        public async Task<string> GetApiDataEqualint(string ApiName, string FieldName, string FieldValue)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string param = "?$filter=" + FieldName + " eq " + FieldValue ?? "";
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName + param;
                var response = await client.GetStringAsync(FinalSTR);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Fetches one record at /api/Name/id, e.g. /api/Name/5. There are three possible results:
        /// the body on success, null for a non-success status, or an exception message.
        /// </summary>
        public async Task<string> GetApiDataSingle(string ApiName, int id)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName + "/" + id;
                // GetAsync does not throw on an error status, which lets the status be checked
                // below instead of going to the catch.
                var response = await client.GetAsync(FinalSTR);
                
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    return content;
                }
                else
                {
                    // Here a non-success status gives null. A network or setup failure instead
                    // returns a message string from the catch.
                    return null;
                }
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Coordinates keep their fractional degrees and are sent with a '.' decimal point,
        /// whatever the phone's culture.
        /// </summary>
        public async Task<string> GetApiDataWithDistanc(string ApiName, double CurLatitude, double CurLongitude)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                // The server receives the coordinates as the CurLatitude and CurLongitude query
                // parameters.
                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName + "?CurLatitude=" + CurLatitude.ToString(CultureInfo.InvariantCulture) + "&CurLongitude=" + CurLongitude.ToString(CultureInfo.InvariantCulture));
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Sends a PUT with no body to /api/Name. PutAsync does not throw on an error status, so
        /// success and failure both return the response's ToString() summary of status and headers,
        /// not its content.
        /// </summary>
        public async Task<string> PutApiData(string ApiName)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName;
                var response = await client.PutAsync(FinalSTR, null);
                return response.ToString();
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Sends a POST with no body and returns the response's ToString() summary, the same way
        /// PutApiData does. An error status is therefore returned as text rather than thrown.
        /// </summary>
        public async Task<string> PostApiData(string ApiName)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName;
                var response = await client.PostAsync(FinalSTR, null);
                return response.ToString();
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Plain GET of /api/Name with no query added.
        /// </summary>
        public async Task<string> GetApiData(string ApiName)
        {
            using HttpClient client = new HttpClient();
            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FinalSTR = App.TargetUrlH + "://" + TargetIP + "/api/" + ApiName;
                var response = await client.GetStringAsync(FinalSTR);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Paging shared by the methods below: page is 1-based. With page 3 and pageSize 10, skip
        /// is 20 and top is 10, so each page asks for one page of rows.
        /// </summary>
        public async Task<string> GetTableDataNoSort(int page, string TableName, int? pageSize)
        {
            // A null pageSize falls back to the app-wide App.pageSize. The same rule is repeated
            // in every paging method below.
            if (pageSize == null)
                pageSize = App.pageSize;

            // Page 1 gives a skip of 0. The page number must be at least 1 for skip to stay
            // non-negative.
            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                // Sends only the paging options, with no ordering, so the server's default order
                // decides which rows fall on each page.
                string FilterStr = "?&$skip=" + skip + "&$top=" + top;
                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Pages through a table newest first by id. It also sends Latitude1 and Longitude1 as
        /// empty parameters, so those names are present in the query without values.
        /// </summary>
        public async Task<string> GetTableData(int page, string TableName, int? pageSize)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc";
                string LanLng = "&Latitude1=&Longitude1=";
                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr+ LanLng);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Pages with a caller-chosen order. OrderByField "Name" with OrderByType "asc" gives
        /// $orderby=Name asc.
        /// </summary>
        public async Task<string> GetTableDataOrderBy(int page, string TableName, int? pageSize, string OrderByType, string OrderByField, string Latitude, string Longitude)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=" + OrderByField + " " + OrderByType ?? "";
                // Latitude and Longitude are inserted as the caller's strings, with no number
                // formatting and no escaping. Callers must pass them already in the form the
                // server expects.
                string LanLng = "&Latitude1=" + Latitude + "&Longitude1=" + Longitude;
                string FinalSTR= App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr + LanLng;
                var response = await client.GetStringAsync(FinalSTR);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Pages newest first and, when given search text, filters with a caller-chosen function
        /// and field.
        /// </summary>
        public async Task<string> GetTableDataSearch(int page, string TableName, int? pageSize, string SearchString, string FieldName, string FilterType)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "";

                // A null or empty search string drops the filter and returns an unfiltered page.
                if (SearchString == null || SearchString == "")
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc";
                }
                else
                {
                    // With FilterType "substringof", text abc and FieldName "Title", this adds
                    // $filter=substringof('abc', Title). Only the search text is escaped;
                    // FilterType and FieldName go in as given.
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc&$filter=" + FilterType + "('" + EscapeFilterValue(SearchString) + "', " + FieldName + ")";
                }

                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Same paging and newest-first order as GetTableData, but the empty coordinate parameters
        /// are named CurLatitude and CurLongitude.
        /// </summary>
        public async Task<string> GetFoundations(int page, string TableName, int? pageSize)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc";
                string LanLng = "&CurLatitude=&CurLongitude=";
                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr+ LanLng);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }

        /// <summary>
        /// Searches with substringof on the fixed field FullName. The empty CurLatitude and
        /// CurLongitude parameters are sent whether or not a filter is applied.
        /// </summary>
        public async Task<string> GetFoundationSearch(int page, string TableName, int? pageSize, string SearchString)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "";
                string LanLng = "&CurLatitude=&CurLongitude=";

                if (SearchString == null || SearchString == "")
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc";
                }
                else
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc&$filter=substringof('" + EscapeFilterValue(SearchString) + "', FullName)";
                }

                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr+ LanLng);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Same as GetFoundationSearch, except the caller chooses the field used in substringof.
        /// </summary>
        public async Task<string> GetFoundationSearchNew(int page, string TableName, int? pageSize, string SearchString, string FieldName)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "";
                string LanLng = "&CurLatitude=&CurLongitude=";
                if (SearchString == null || SearchString == "")
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc";
                }
                else
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=id desc&$filter=substringof('" + EscapeFilterValue(SearchString) + "', " + FieldName + ")";
                }

                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr + LanLng);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
        /// <summary>
        /// Orders by UserID instead of id and sends no coordinate parameters. Otherwise it searches
        /// the same way as GetFoundationSearchNew.
        /// </summary>
        public async Task<string> GetFoundationSearchNewUser(int page, string TableName, int? pageSize, string SearchString, string FieldName)
        {
            if (pageSize == null)
                pageSize = App.pageSize;

            string skip = ((page - 1) * pageSize).ToString();
            string top = pageSize.ToString();
            using HttpClient client = new HttpClient();

            try
            {
                string TargetIP = Application.Current.Properties["TargetUrl"].ToString();
                string FilterStr = "";

                if (SearchString == null || SearchString == "")
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=UserID desc";
                }
                else
                {
                    FilterStr = "?&$skip=" + skip + "&$top=" + top + "&$orderby=UserID desc&$filter=substringof('" + EscapeFilterValue(SearchString) + "', " + FieldName + ")";
                }

                var response = await client.GetStringAsync(App.TargetUrlH + "://" + TargetIP + "/api/" + TableName + FilterStr);
                return response;
            }
            catch (Exception e1)
            {
                return e1.Message;
            }
        }
    }
}
