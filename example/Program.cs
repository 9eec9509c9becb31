// Example host: ExceptionMiddleware first in an ASP.NET Core pipeline, with routes that throw a
// CoreExceptionModel (/errors/{type?}, a CoreExceptionEnum name) or another exception (/crash).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using GALREVAN.APIGateway.Exceptions;
using GALREVAN.Framework.Common.Responses;

var app = WebApplication.Create(args);
app.UseMiddleware<ExceptionMiddleware>();

app.MapGet("/errors/{type?}", (CoreExceptionEnum? type, string message, HttpRequest request) =>
{
    if (type == null)
    {
        throw new CoreExceptionModel(message);
    }
    var detail = request.Query.Where(pair => pair.Key != "message").ToDictionary(pair => pair.Key, pair => pair.Value.ToString());
    throw new CoreExceptionModel(message, (Code)type, detail);
});
app.MapGet("/crash", () => { throw new InvalidOperationException("crash"); });

app.Run();
