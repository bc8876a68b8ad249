namespace Elviria.MT4Net
{
    #region Structs

    #endregion
}
