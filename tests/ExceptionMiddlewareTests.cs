/*
 * Checks that ExceptionMiddleware turns a CoreExceptionModel into a JSON reply whose status comes
 * from the exception's code, and lets any other exception escape. Run wraps a next delegate that
 * always throws, then reads back status, content type and body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using GALREVAN.APIGateway.Exceptions;
using GALREVAN.Framework.Common.Responses;
using Xunit;

namespace GALREVAN.APIGateway.Tests
{
    public class ExceptionMiddlewareTests
    {
        /// <summary>
        /// Runs the middleware over a pipeline that throws the given error; returns status, content type and body.
        /// </summary>
        private static async Task<(int, string, string)> Run(Exception error)
        {
            var context = new DefaultHttpContext();
            // The response body is swapped for a MemoryStream so the written JSON can be read back
            // after the middleware returns.
            var body = new MemoryStream();
            context.Response.Body = body;
            await new ExceptionMiddleware(_ => throw error).InvokeAsync(context);
            return (context.Response.StatusCode, context.Response.ContentType, Encoding.UTF8.GetString(body.ToArray()));
        }

        [Fact]
        public async Task TypedErrorAnswersItsStatusAsJson()
        {
            var detail = new Dictionary<string, string> { ["id"] = "7" };
            // The expected 404 comes from the NOTFOUND value cast to Code; the exact string also
            // pins key casing, "Message" beside "errorDetail".
            var reply = await Run(new CoreExceptionModel("Item 7 not found", (Code)CoreExceptionEnum.NOTFOUND, detail));
            Assert.Equal((404, "application/json", "{\"Message\":\"Item 7 not found\",\"errorDetail\":{\"id\":\"7\"}}"), reply);
        }

        [Fact]
        public async Task UntypedErrorAnswers500WithoutDetail()
        {
            var reply = await Run(new CoreExceptionModel("Failed"));
            // With no code or detail given, the status falls to 500 and errorDetail is written as
            // null.
            Assert.Equal((500, "application/json", "{\"Message\":\"Failed\",\"errorDetail\":null}"), reply);
        }

        [Fact]
        public async Task OtherExceptionsPassThrough()
        {
            // Passes only if the exception leaves the middleware unhandled.
            await Assert.ThrowsAsync<InvalidOperationException>(() => Run(new InvalidOperationException()));
        }
    }
}
