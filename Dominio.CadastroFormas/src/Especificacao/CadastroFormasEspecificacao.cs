/*
 * Builds query specifications for forms, their coordinates, entity tables and links, tracking
 * history and operations. Each one wraps a single predicate in EspecificacaoDireta for
 * repositories to evaluate. Most filters keep only rows whose string flag Apagado is "F", the
 * soft-delete convention these entities share. The methods are stateless and independent of one
 * another. Only CarregarHistoricoPorData composes several specifications, starting from an
 * always-true one and adding conditions with &=.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.CadastroFormas.Entidades;
using Contexto.CadastroFormas.Tipos;
using Dominio.Geral.Especificacoes;

namespace Dominio.CadastroFormas.Especificacao
{
    public static class CadastroFormasEspecificacao
    {

        public static Especificacao<Forma> CarregarFormas()
        {
            // This is a soft-delete filter only, so forms in any StatusForma are returned.
            return new EspecificacaoDireta<Forma>(l => l.Apagado == "F");
        }

        public static Especificacao<TabelasVerticaisEntidades> CarregarEntidades()
        {
            // All three conditions must hold: entity type code 1, PermiteFormas "T" and not
            // deleted.
            return new EspecificacaoDireta<TabelasVerticaisEntidades>(l => l.CodigoTipo == 1 && l.PermiteFormas.Equals("T") && l.Apagado.Equals("F"));
        }

        public static Especificacao<Forma> ConsultarFormas(string identificador, string descricao)
        {
            // An empty string disables its branch, and the two branches are ORed. The Apagado
            // check therefore applies only to description matches, so a form whose identifier
            // contains the text is returned even if it is deleted. Both checks are substring
            // tests. With both inputs empty, nothing matches.
            return new EspecificacaoDireta<Forma>(l => (identificador != "" && l.Identificador.Contains(identificador)) || 
                            (!descricao.Equals("") && l.Descricao.Contains(descricao) && l.Apagado.Equals("F")));
        }
        

        public static Especificacao<FormaCoordenada> CarregarCoordenadas(int codigoForma)
        {
            // Returns every coordinate of one form, with no soft-delete filter.
            return new EspecificacaoDireta<FormaCoordenada>(l => l.CodigoForma == codigoForma);
        }

        public static Especificacao<Forma> ConsultarFormaExistente(string identificador, string descricao)
        {
            // The inputs are uppercased but the stored values are compared as they are, so only
            // rows saved in uppercase can match. Example: "ab" and "x" match Identificador "AB"
            // with Descricao "X", and the form must also be undeleted and in Ativa status.
            return new EspecificacaoDireta<Forma>(l => l.Identificador.Equals(identificador.ToUpper()) &&
                                                       l.Descricao.Equals(descricao.ToUpper()) &&
                                                       l.Apagado.Equals("F") &&
                                                       l.StatusForma.Equals((int)StatusForma.Ativa));
        }   
       
        public static Especificacao<TabelaVerticalCampo> CarregarCamposPorTabela(int codigoTabela)
        {
            // Returns the undeleted fields of one vertical table.
            return new EspecificacaoDireta<TabelaVerticalCampo>(l => l.Apagado.Equals("F")
                                                                     && l.CodigoTabela == codigoTabela);
        }

        public static Especificacao<TabelaVerticalRepositorio> ConsultarEntidadesPorDescricaoETipo(int codigoTipoEntidade,string identificador, string descricao)
        {
            // This is an exact match of ValorString against the uppercased identifier, within the
            // table given by codigoTipoEntidade.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(t => t.Apagado.Equals("F")
                                                                       && t.CodigoTabela == codigoTipoEntidade
                                                                       && t.ValorString == identificador.ToUpper());
        }

        public static Especificacao<TabelaVerticalRepositorioForma> CarregarVinculoEntidadeFormaPorForma(int codigoForma)
        {
            // Apagado is not tested, so deleted and live links both come back. The activation
            // handler relies on this to flip the flag in either direction.
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(t => t.CodigoForma == codigoForma);
        }

        public static Especificacao<TabelaVerticalRepositorioForma> CarregarVinculoEntidadeFormaPorGrupo(int codigoGrupo)
        {
            // Returns the undeleted links of one entity group.
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(t => t.Apagado.Equals("F") && t.CodigoGrupo == codigoGrupo);
        }

        public static Especificacao<LinhaEnlace> ConsultaLinhaAtivaPorEntidade(int codigoGrupoEntidade)
        {
            // A line touching the group at either end, start or finish, counts. The link must be
            // undeleted and its Linha must have Ativo "T".
            return new EspecificacaoDireta<LinhaEnlace>(t => t.Apagado.Equals("F")
                                                             && t.Linha.Ativo.Equals("T")
                                                             && (t.CodigoGrupoEntidadeIni == codigoGrupoEntidade
                                                                 || t.CodigoGrupoEntidadeFim == codigoGrupoEntidade));
        }

        public static Especificacao<TabelaVerticalRepositorio> CarregarEntidadePorCodigoGrupo(int codigoGrupo, int codigoTabela)
        {
            // Returns the undeleted entries of one group within one table.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(t => t.Apagado.Equals("F")
                                                                        && t.CodigoGrupo == codigoGrupo
                                                                        && t.CodigoTabela == codigoTabela);
        }

        public static Especificacao<TabelaVerticalRepositorio> CarregarEntidadesPorTabela(int codigoTabela)
        {
            // Returns all undeleted entries of one table.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(t => t.Apagado.Equals("F")
                                                                        && t.CodigoTabela == codigoTabela);
        }

        public static Especificacao<TabelaVerticalRepositorioForma> CarregarVinculoEntidadeFormaPorFormaEGrupo(int codigoForma, int codigoGrupoEntidade)
        {
            // Matches links of the given form and group whose Apagado flag is "T", that is, links
            // marked deleted.
            return new EspecificacaoDireta<TabelaVerticalRepositorioForma>(t => t.Apagado.Equals("T") && t.CodigoForma == codigoForma && t.CodigoGrupo == codigoGrupoEntidade);
        }

        public static Especificacao<Forma> CarregarFormaPorCodigo(int codigoForma)
        {
            // Selects by Codigo alone, with no soft-delete or status filter.
            return new EspecificacaoDireta<Forma>(t => t.Codigo == codigoForma);
        }

        public static Especificacao<Forma> ConsultarFormaExistenteAtiva(int codigoGrupoEntidade)
        {
            // A form matches if any of its links belongs to the group, whatever the link's Apagado
            // flag or the form's status. Callers narrow by status themselves, as the activation
            // handler does.
            return new EspecificacaoDireta<Forma>(l => l.TabVertRepFormas.Where(a => a.CodigoGrupo == codigoGrupoEntidade).Count() > 0);
        }

        public static Especificacao<TabelaVerticalRepositorio> ConsultarEntidadesPeloIdentificador(int codigoTipoEntidade, string identificador)
        {
            // The comparison is case-insensitive on both sides, and the table test is an
            // inequality. It finds undeleted entries carrying that identifier in every table other
            // than codigoTipoEntidade.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(t => t.Apagado.Equals("F") 
                                                                        && t.CodigoTabela != codigoTipoEntidade
                                                                        && t.ValorString.ToUpper() == identificador.ToUpper());
        }

        public static Especificacao<VeiculosUsuario> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            // Returns the vehicles linked to one user.
            return new EspecificacaoDireta<VeiculosUsuario>(fd => fd.CodigoUsuario == codigoUsuario);
        }

        public static Especificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo,DateTime? dataHoraInicio, DateTime? dataHoraFim) {
            // Starting from an always-true specification lets each optional bound be ANDed on
            // without special-casing the first. Bounds are inclusive and a null bound is left out.
            // For example, with only dataHoraInicio set, the result is that vehicle's rows at or
            // after the start.
            Especificacao<RastreamentoHistorico> especificacao = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            especificacao &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));
            if (dataHoraInicio != null) especificacao &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora >= dataHoraInicio);
            if (dataHoraFim != null) especificacao &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora <= dataHoraFim);
            return especificacao;
        }

        public static IEspecificacao<Operacoes> CarregarOperacoes(List<int> codigos)
        {
            // Matches undeleted operations whose code is in the list; an empty list matches
            // nothing.
            return new EspecificacaoDireta<Operacoes>(o => o.Apagado.Equals("F") && codigos.Contains(o.Codigo));
        }
    }
}
