namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação de uma coordenada da forma, em graus decimais
    /// </summary>
    public class FormaCoordenadaViewModel
    {
        #region Propriedades

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        #endregion
    }
}
