// Stand-in for the sign-in service (/sso/api/auth, /sso/check-auth): it knows the accounts of its
// accounts file, one "email password" a line, and answers with the codes the program parses:
// SUCCESS_AUTHENTICATION, ERR_AUTHENTICATION (wrong password), ERR_USER_NOT_FOUND, ERR_MISSING_PARAM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public class LoginService
{
    public const string Success = "SUCCESS_AUTHENTICATION";

    private readonly Dictionary<string, string> _accounts;

    public LoginService(string accountsPath)
    {
        _accounts = File.ReadAllLines(accountsPath).Select(l => l.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            .Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1], StringComparer.OrdinalIgnoreCase);
    }

    public void Map(WebApplication app)
    {
        app.MapPost("/sso/api/auth", async context =>
        {
            var body = await JsonSerializer.DeserializeAsync<Dictionary<string, string>>(context.Request.Body);
            var code = Check(body.GetValueOrDefault("email"), body.GetValueOrDefault("password"));
            await context.Response.WriteAsJsonAsync(code == Success
                ? (object)new { code, data = new { token = Guid.NewGuid().ToString("N") } }
                : new { code });
        });
        app.MapGet("/sso/check-auth", context =>
        {
            var code = Check(context.Request.Headers["email"], context.Request.Headers["password"]) == Success ? "SUCCESS_AUTHENTICATED" : "ERR_NOT_AUTHENTICATED";
            return context.Response.WriteAsJsonAsync(new { code });
        });
    }

    public string Check(string email, string password)
    {
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            return "ERR_MISSING_PARAM";
        if (!_accounts.TryGetValue(email, out var known))
            return "ERR_USER_NOT_FOUND";
        return known == password ? Success : "ERR_AUTHENTICATION";
    }
}
