using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Vínculo do veículo a um grupo de controle (GRUPOSCONTROLE_VEICULOS).
    /// </summary>
    [Serializable]
    public class VeiculoGrupoControle
    {
        public int Codigo { get; set; }
        public int CodigoGrupoControle { get; set; }
        public int CodigoVeiculo { get; set; }
    }
}
