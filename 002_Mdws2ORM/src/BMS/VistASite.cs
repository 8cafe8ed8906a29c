namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// A VistA site: its name and its site number (the site code MDWS visits).
    /// </summary>
    public class VistASite
    {
        public VistASite(string name, string number)
        {
            Name = name;
            Number = number;
        }

        public string Name { get; private set; }

        public string Number { get; private set; }
    }
}
