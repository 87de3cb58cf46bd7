// Stand-in for the cloud analysis (Valkyrie) web API: form posts in, snake_case JSON out, with
// return_code numbers as Valkyrie.WebApiProvider.Enums has them. Its answers come from the hash
// list and from what it was sent; the account registration knows the sign-in stand-in's accounts,
// and the licence registration always refuses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Valkyrie.WebApiProvider.Enums;

public class ValkyrieService
{
    public const int UnknownKeyOrId = 10;
    public const int HashMismatch = 11;
    public const int Refused = 12;

    public class Scan
    {
        public string ApiKey;
        public bool Ended;
        public int MachineCount;
        public string[] Emails;
        public readonly ConcurrentDictionary<string, string> FilePaths = new ConcurrentDictionary<string, string>();
    }

    private readonly HashList _hashes;
    private readonly LoginService _accounts;
    private readonly ConcurrentDictionary<string, string> _keys = new ConcurrentDictionary<string, string>();
    private readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();
    private readonly ConcurrentDictionary<string, string> _analyses = new ConcurrentDictionary<string, string>();
    private readonly ConcurrentDictionary<string, ValkyrieVerdict> _analysed = new ConcurrentDictionary<string, ValkyrieVerdict>(StringComparer.OrdinalIgnoreCase);

    public ValkyrieService(HashList hashes, LoginService accounts)
    {
        _hashes = hashes;
        _accounts = accounts;
    }

    public ConcurrentDictionary<string, Scan> Scans { get; } = new ConcurrentDictionary<string, Scan>();

    public void Map(WebApplication app)
    {
        Post(app, "fvs_register_with_cam_license", form => new
        {
            return_code = Refused, api_key = "", result_description = "The licence ID is not valid.", result_message = "FAILED"
        });
        Post(app, "fvs_register_with_cam_credentials", form =>
        {
            if (_accounts.Check(form["user_name"], form["password"]) != LoginService.Success)
                return new { return_code = Refused, api_key = "", result_description = "The user name or password is not valid.", result_message = "FAILED" };
            var key = Guid.NewGuid().ToString("N");
            _keys[key] = form["user_name"];
            return new { return_code = 0, api_key = key, result_description = "", result_message = "SUCCESS" };
        });
        Post(app, "apt_start_scan", form =>
        {
            if (!_keys.ContainsKey(form["api_key"].ToString()))
                return Error(UnknownKeyOrId, "Unknown API key");
            var id = Guid.NewGuid().ToString("N");
            Scans[id] = new Scan { ApiKey = form["api_key"] };
            return new { return_code = (int)ErrorCodesEnum.Success, apt_scan_id = id };
        });
        Post(app, "apt_end_scan", form => WithScan(form, "apt_scan_id", scan =>
        {
            scan.Ended = true;
            scan.MachineCount = int.Parse(form["machine_count"]);
        }));
        Post(app, "fvs_submit_file_paths", form => WithScan(form, "scan_id", scan =>
        {
            foreach (var path in JsonSerializer.Deserialize<JsonElement[]>(form["file_paths"].ToString()))
                scan.FilePaths[path.GetProperty("machine_name") + ":" + path.GetProperty("path")] = form["sha1"];
        }));
        Post(app, "apt_submit_email", form => WithScan(form, "scan_id", scan => scan.Emails = JsonSerializer.Deserialize<string[]>(form["customer_emails"].ToString())));
        Post(app, "fvs_basic_info", BasicInfo);
        Post(app, "fvs_check_analysis_result", form =>
        {
            if (!_keys.ContainsKey(form["api_key"].ToString()) || !_analyses.TryGetValue(form["analysis_id"].ToString(), out var sha1))
                return Error(UnknownKeyOrId, "Unknown analysis");
            return new { return_code = (int)ErrorCodesEnum.Success, sha1, verdict = (int)_analysed[sha1], last_analysis_date = DateTime.UtcNow };
        });
        app.MapPost("/fvs_submit_auto", async context => await Json(context, await SubmitAuto(await context.Request.ReadFormAsync())));
    }

    private object BasicInfo(IFormCollection form)
    {
        var sha1 = form["sha1"].ToString();
        if (sha1.Length == 0)
            return new { return_code = (int)ErrorCodesEnum.SuccessfulyExecutedRequest, result_description = "" };
        if (!_keys.ContainsKey(form["api_key"].ToString()))
            return Error(UnknownKeyOrId, "Unknown API key");
        if (_analysed.TryGetValue(sha1, out var verdict) || _hashes.TryGet(sha1, out verdict))
            return new { return_code = (int)ErrorCodesEnum.Success, sha1, verdict = (int)verdict, upload = false, presence = 1 };
        var token = Guid.NewGuid().ToString("N");
        _tokens[token] = sha1;
        return new { return_code = (int)ErrorCodesEnum.Success, sha1, verdict = (int)ValkyrieVerdict.Allow, upload = true, presence = 0, submit_token = token };
    }

    /// <summary>
    /// The file must have the SHA-1 its token was given for; it then gets that hash's verdict from
    /// the list (upload-only entries included), or Undetected when the list does not know it.
    /// </summary>
    private async Task<object> SubmitAuto(IFormCollection form)
    {
        if (!_keys.ContainsKey(form["api_key"].ToString()) || !_tokens.TryGetValue(form["submit_token"].ToString(), out var sha1) || form.Files["file"] == null)
            return Error(UnknownKeyOrId, "Unknown API key or submit token");
        using (var file = form.Files["file"].OpenReadStream())
        {
            var actual = Convert.ToHexString(await SHA1.HashDataAsync(file));
            if (!string.Equals(actual, sha1, StringComparison.OrdinalIgnoreCase))
                return Error(HashMismatch, "The file does not match its SHA-1");
        }
        _analysed[sha1] = _hashes.TryGetUploaded(sha1, out var verdict) ? verdict : ValkyrieVerdict.Undetected;
        var id = Guid.NewGuid().ToString("N");
        _analyses[id] = sha1;
        return new { return_code = (int)ErrorCodesEnum.Success, analysis_id = id };
    }

    private object WithScan(IFormCollection form, string idField, Action<Scan> record)
    {
        if (!Scans.TryGetValue(form[idField].ToString(), out var scan) || scan.ApiKey != form["api_key"])
            return Error(UnknownKeyOrId, "Unknown scan");
        record(scan);
        return new { return_code = (int)ErrorCodesEnum.Success };
    }

    private static object Error(int code, string text) => new { return_code = code, error = text, result_description = text, result_message = text };

    private static void Post(WebApplication app, string path, Func<IFormCollection, object> answer)
    {
        app.MapPost("/" + path, async context => await Json(context, answer(await context.Request.ReadFormAsync())));
    }

    private static Task Json(HttpContext context, object answer) => context.Response.WriteAsJsonAsync(answer, answer.GetType());
}
