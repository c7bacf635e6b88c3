namespace Lic.Logic
{
    /// <summary>
    /// Summary description for Constants.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The three license states; each value must stay distinct.
        /// </summary>
        public const int VALID_LICENSE = 0;
        public const int VALID_DEMO = 1;
        public const int INVALID = 2;
    }
}
