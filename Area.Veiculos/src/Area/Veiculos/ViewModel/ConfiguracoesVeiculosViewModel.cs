namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Configurações dos marcadores de veículos no mapa, lidas e gravadas no filtro do usuário.
    /// </summary>
    public class ConfiguracoesVeiculosViewModel
    {
        public int ZoomMarkers { get; set; }

        public int QtdMarkers { get; set; }

        public bool ZoomClicar { get; set; }

        public int QtdDeslize { get; set; }
    }
}
