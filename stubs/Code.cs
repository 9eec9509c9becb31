// Stand-in for the maker's framework enum GALREVAN.Framework.Common.Responses.Code, which can't be
// had here: only the member these files use.
namespace GALREVAN.Framework.Common.Responses
{
    /// <summary>
    /// Response codes whose values are HTTP statuses.
    /// </summary>
    public enum Code
    {
        InternalServerError = 500,
    }
}
