/*
 * Classifies gateway exceptions; every value but the zero default equals an HTTP status code.
 */
namespace GALREVAN.APIGateway.Exceptions
{
    public enum CoreExceptionEnum
    {
        COMON = 0,
        BAD_REQUEST = 400,
        NOTFOUND = 404,
        FORBID = 403,
        DB_ERROR = 500,
        UNAUTHORIZATION = 401,
    }
}
