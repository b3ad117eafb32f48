/*
 * Row of TABELAS_VERTICAIS. It describes a table by Descricao, CodigoTipo and CodigoEmpresa, and
 * keeps Apagado and PermiteFormas as plain strings.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalEntidade
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public string PermiteFormas { get; set; }
    }
}
