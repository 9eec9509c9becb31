/*
 * Catches CoreExceptionModel thrown anywhere later in the ASP.NET Core pipeline and writes it back
 * as a JSON body, with the HTTP status taken from the exception's Code; other exceptions pass
 * through uncaught.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.APIGateway.Exceptions
{
    public class ExceptionMiddleware
    {
        private readonly RequestDelegate _next;

        public ExceptionMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            try
            {
                // Only CoreExceptionModel is caught here; any other exception propagates to
                // earlier middleware.
                await _next(context);
            }
            catch (CoreExceptionModel ex)
            {
                var response = context.Response;
                response.ContentType = "application/json";
                // The Code member's numeric value becomes the HTTP status code without mapping.
                response.StatusCode = (int)ex.Type;

                // Default JsonSerializer keeps the names "Message" and "errorDetail" as written; a
                // null ErrorDetail is written as JSON null.
                var result = JsonSerializer.Serialize(new
                {
                    Message = ex?.Message,
                    errorDetail = ex.ErrorDetail
                });

                await response.WriteAsync(result);
            }
        }
    }

    public class CoreExceptionModel : Exception
    {
        public Code Type { get; set; }
        public Dictionary<string, string> ErrorDetail { get; set; }

        /// <summary>
        /// With no arguments this gives an empty message, InternalServerError and null ErrorDetail.
        /// </summary>
        public CoreExceptionModel(string message = "", Code type = Code.InternalServerError, Dictionary<string, string> errorDetail = default) : base(message)
        {
            Type = type;
            ErrorDetail = errorDetail;
        }

        public CoreExceptionModel(string message, Exception innerException, Code type = Code.InternalServerError, Dictionary<string, string> errorDetail = default) : base(message, innerException)
        {
            Type = type;
            ErrorDetail = errorDetail;
        }
    }
}
