/*
 * Enumerates four request states; the default value is None, which is zero.
 */
namespace Elviria.Resources
{
    #region State Enums

    public enum RequestState
    {
        None,
        Processing,
        Complete,
        Error
    }

    #endregion
}
