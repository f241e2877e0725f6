namespace FenbeFen
{
    /// <summary>
    /// Result of Lizenz.CheckLizenzstatus for one licence file.
    /// </summary>
    public class LizenzStatus
    {
        /// <summary>
        /// The licence engine opened the file.
        /// </summary>
        public bool Ok;

        /// <summary>
        /// The file opened without forcing.
        /// </summary>
        public bool CodeOk;

        /// <summary>
        /// The file holds a demo licence.
        /// </summary>
        public bool Demo;

        /// <summary>
        /// The file holds a network licence.
        /// </summary>
        public bool Netzwerk;
    }
}
