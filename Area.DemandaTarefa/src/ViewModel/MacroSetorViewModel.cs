using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Uma região com o macro setor a que está vinculada.
    /// </summary>
    public class MacroSetorViewModel
    {
        /// <summary>
        /// The region's fields are copied here, so later changes to the region do not show. A null
        /// regiao throws NullReferenceException.
        /// </summary>
        public MacroSetorViewModel(int codigoMacroSetor, Regiao regiao)
        {
            CodigoMacroSetor = codigoMacroSetor;
            Codigo = regiao.Codigo;
            CodigoGrupo = regiao.CodigoGrupo;
            Descricao = regiao.Descricao;
        }

        public int CodigoMacroSetor { get; set; }
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
    }
}
