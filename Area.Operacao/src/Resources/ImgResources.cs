namespace Area.Operacao.Resources
{
    /// <summary>
    /// Caminhos das imagens da área, no formato que ImageResource.GetImg completa ({0} raiz da
    /// apresentação, {1} caminho da área).
    /// </summary>
    public static class ImgResources
    {
        public static string BusStopWait { get { return "{0}/Content{1}/Images/BusStopWait.png"; } }

        public static string BusStopOk { get { return "{0}/Content{1}/Images/BusStopOk.png"; } }

        public static string BusStopRed { get { return "{0}/Content{1}/Images/BusStopRed.png"; } }

        public static string AjaxLoaderLarge { get { return "{0}/Content{1}/Images/AjaxLoaderLarge.gif"; } }
    }
}
