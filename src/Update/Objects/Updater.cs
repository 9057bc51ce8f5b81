/*
 * Describes one update step from VersionFrom to VersionTo for the application version in
 * Anwendung. IsSkript decides whether the step is the SQL script in Skript or the name of a public
 * method in Method.
 */
#region Using Directives


#endregion

namespace Rendazo.ApplicationModel.Update.Objects
{
    public class Updater
    {
        #region Construction

        public Updater()
        {
            
        }

        /// <summary>
        /// load becomes Skript when isSkript is true, otherwise Method; the other property stays
        /// null.
        /// </summary>
        public Updater(string versionFrom, string versionTo, string anwendung, string load, bool isSkript)
        {
            this.IsSkript = isSkript;
            this.VersionFrom = versionFrom;
            this.VersionTo = versionTo;
            this.Anwendung = anwendung;
            if (isSkript)
            {
                this.Skript = load;
            }
            else
            {
                this.Method = load;
            }
        }

        #endregion

        #region Properties
        public bool IsSkript { get; set; }

        public string VersionFrom { get; set; }

        public string VersionTo { get; set; }
        public string Anwendung { get; set; }

        public string Skript { get; set; }

        public string Method { get; set; }

        #endregion

    }
}
