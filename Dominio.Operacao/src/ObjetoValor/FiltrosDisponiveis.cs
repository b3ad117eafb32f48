/*
 * Builds the option sets for an operations filter screen as lists of selectable items. The base
 * class holds the option collections and reports whether any of the main ones has content. The
 * derived class fills them from domain entities given to its constructor, sorting most of them by
 * text and attaching each line's tables as dependent items.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao.Comparador;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dominio.Sistema.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;

namespace Dominio.Operacao.ObjetoValor
{
    public class FiltrosDisponiveis
    {
        public List<ItemSelecionavel> Linhas { get; set; }
        public List<ItemSelecionavel> LinhasOrigem { get; set; }
        public List<ItemSelecionavel> Operacoes { get; set; }
        public IEnumerable<ItemSelecionavel> Veiculos { get; set; }
        public IEnumerable<ItemSelecionavel> Tabelas { get; set; }
        public IEnumerable<ItemSelecionavel> Terminais { get; set; }
        public IEnumerable<ItemSelecionavel> StatusAlarmes { get; set; }
        public IEnumerable<ItemSelecionavel> TiposAlarmes { get; set; }
        public IEnumerable<ItemSelecionavel> Motoristas { get; set; }

        /// <summary>
        /// True when at least one of Linhas, Operacoes, LinhasOrigem, Veiculos, Tabelas, Terminais
        /// or Motoristas is non-null with an element; StatusAlarmes and TiposAlarmes are ignored.
        /// For the deferred queries set by the constructor, each read re-runs their projection.
        /// </summary>
        public bool ExisteFiltrosDisponiveis
        {
            get
            {
                return ((Linhas != null && Linhas.Count() > 0) || (Operacoes != null && Operacoes.Count() > 0) || (LinhasOrigem != null && LinhasOrigem.Count() > 0) || (Veiculos != null && Veiculos.Count() > 0) || (Tabelas != null && Tabelas.Count() > 0) || (Terminais != null && Terminais.Count() > 0) || (Motoristas != null && Motoristas.Count() > 0));
            }
        }
    }

    [Serializable()]
    public class FiltrosDisponiveisFI : FiltrosDisponiveis
    {
        public IEnumerable<ItemSelecionavel> StatusFCV { get; set; }
        public IEnumerable<ItemSelecionavel> EstadosFCVFinalizada { get; set; }
        /// <summary>
        /// Starts Veiculos, Terminais, Linhas, LinhasOrigem and Motoristas as empty lists, while
        /// Operacoes, Tabelas and the alarm and FCV collections stay null.
        /// </summary>
        public FiltrosDisponiveisFI()
        {
            Veiculos = new List<ItemSelecionavel>();
            Terminais = new List<ItemSelecionavel>();
            Linhas = new List<ItemSelecionavel>();
            LinhasOrigem = new List<ItemSelecionavel>();
            Motoristas = new List<ItemSelecionavel>();
        }

        /// <summary>
        /// Any argument may be null or empty, and the matching collection is then left unset.
        /// Operacoes is the exception. Exceptions are logged and swallowed, so a partly filled
        /// object can come out.
        /// </summary>
        public FiltrosDisponiveisFI(IEnumerable<Veiculo> veiculos, IEnumerable<TabelasVerticais> terminais, IEnumerable<FiltroTabelasLinhas> tabelasLinhas, IEnumerable<MotoristaDisponivelOperacao> motoristas, IEnumerable<Operacoes> operacoes, IEnumerable<Linha> linhasOrigens)
        {
            try
            {
                if (veiculos != null && veiculos.Any())
                    Veiculos = veiculos.Select(v => new ItemSelecionavel(v.Identificador, v.Codigo.ToString())).Distinct().OrderBy(i => i.Text);

                if (terminais != null && terminais.Any())
                    Terminais = terminais.Select(t => new ItemSelecionavel(t.Descricao, t.CodigoGrupo.ToString())).OrderBy(i => i.Text);

                // Always set, but filled only when there are at least two distinct operations. A
                // single operation leaves an empty list, so it offers no choice.
                Operacoes = new List<ItemSelecionavel>();
                var _operacoesDistinct = operacoes != null ? operacoes.Distinct() : null;
                if (_operacoesDistinct != null && _operacoesDistinct.Count() > 1)
                {
                    foreach (var operacao in _operacoesDistinct)
                        Operacoes.Add(new ItemSelecionavel(operacao.Descricao, operacao.Codigo.ToString()));
                }

                if (linhasOrigens != null && linhasOrigens.Any())
                {
                    LinhasOrigem = new List<ItemSelecionavel>();
                    foreach (var linhaOrigem in linhasOrigens.Distinct())
                        LinhasOrigem.Add(new ItemSelecionavel(linhaOrigem.Descricao, linhaOrigem.Identificador));
                }

                if (tabelasLinhas != null && tabelasLinhas.Any())
                {
                    Linhas = new List<ItemSelecionavel>();

                    if (tabelasLinhas.Any())
                    {
                        // Groups rows by line identifier so each line appears once, labelled
                        // "identifier - description" from its first row. For example, rows
                        // (L1,T1), (L1,T2) and (L2,T1) give L1 with dependents T1 and T2, and L2
                        // with dependent T1.
                        foreach (var linhagroup in tabelasLinhas.GroupBy(l => l.IdentificadorLinha))
                        {
                            var linha = linhagroup.FirstOrDefault();

                            if (linha != null)
                            {
                                // Dependent tables are gathered by rescanning all of tabelasLinhas
                                // for this identifier. They are de-duplicated with
                                // ComparadorItemSelecionavel, sorted by Text and materialized with
                                // ToList.
                                Linhas.Add(new ItemSelecionavel(linha.IdentificadorLinha + " - " + linha.DescricaoLinha, linha.IdentificadorLinha)
                                {
                                    TipoDependente = TiposDependentes.LinhasTabelas,
                                    Dependentes = tabelasLinhas.Where(tl => tl.IdentificadorLinha.Equals(linha.IdentificadorLinha)).Select(lt => new ItemSelecionavel(lt.IdentificadorTabela, lt.IdentificadorTabela)).Distinct(ComparadorItemSelecionavel.Instance).OrderBy(x => x.Text).ToList()
                                });
                            }
                        }
                    }
                }

                if (motoristas != null && motoristas.Any())
                    Motoristas = motoristas.Select(v => new ItemSelecionavel(v.Nome, v.Identificador)).OrderBy(i => i.Text);
            }
            catch (Exception ex)
            {
                // Only logs and does not rethrow, so callers cannot tell that construction stopped
                // early.
                Logger.Error(ex);
            }
        }
    }
}
