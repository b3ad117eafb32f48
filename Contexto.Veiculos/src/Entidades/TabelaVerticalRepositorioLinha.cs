using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Links a repository group to a line through CodigoGrupo.
    /// </summary>
    [Serializable]
    public class TabelaVerticalRepositorioLinha
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public int CodigoGrupo { get; set; }

        public string Apagado { get; set; }

        public virtual TabelaVerticalRepositorio Repositorio { get; set; }
    }
}
