/*
 * Row for one sector as listed for a user: display text for macro sector, sector, operation,
 * vehicle, schedule, control, inconformity and responsible person, with contestation state,
 * situation and vehicle, group and company codes.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class SetorPermissaoUsuario
    {
        public int CodigoSetor { get; set; }
        public int CodigoOperacao { get; set; }
        public string MacroSetor { get; set; }
        public string Setor { get; set; }
        public string Operacao { get; set; }
        public string Veiculo { get; set; }
        public string Agenda { get; set; }
        /// <summary>
        /// Contestacao is a status value, while ContestacaoPacmans is a logical flag from the
        /// shared types.
        /// </summary>
        public Contexto.Setores.Tipos.StatusContestacao Contestacao { get; set; }
        public string Responsavel { get; set; }
        public Contexto.Setores.Tipos.TiposLogicos ContestacaoPacmans { get; set; }
        public Dominio.Setores.Enumeradores.TipoSituacaoSetor Situacao { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Controle { get; set; }
        public string Inconformidade { get; set; }
        public int? CodigoGrupoSetor { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
