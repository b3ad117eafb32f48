/*
 * Builds the lists of selectable filter values (operations, terminals, origin lines, lines with
 * their tables, vehicles, tables and drivers) from a set of FCVs. The constructor first narrows
 * the FCVs by company, by the chosen operation codes and by the chosen line codes. It then derives
 * each list in turn from that narrowed set, so all the lists reflect the same filtered FCVs. The
 * operation code list, which defaults to empty, also decides which operations and origin lines are
 * offered. Any exception is logged, and the lists not yet built keep their base values.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Especificacao.Comparador;
using InfraEstrutura;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class FiltrosDisponiveisOP : FiltrosDisponiveis
    {
        /// <summary>
        /// The constructor shown never assigns StatusFCV, EstadosFCVAtiva or EstadosFCVInativa.
        /// </summary>
        public IEnumerable<ItemSelecionavel> StatusFCV { get; set; }
        public IEnumerable<ItemSelecionavel> EstadosFCVAtiva { get; set; }
        public IEnumerable<ItemSelecionavel> EstadosFCVInativa { get; set; }

        /// <summary>
        /// Empty instance: every list keeps whatever the base constructor gives it.
        /// </summary>
        public FiltrosDisponiveisOP()
            : base()
        {
        }

        /// <summary>
        /// The base parameterless constructor runs first, implicitly. Reassigning operacoes to a
        /// new empty list replaces only the local reference and leaves the caller's list untouched.
        /// </summary>
        public FiltrosDisponiveisOP(IEnumerable<FcvOP> fcvs, List<int> operacoes, List<int> listLinhas, int codigoEmpresa)
        {
            try
            {
                // Null or empty input leaves every filter at its base value.
                if (fcvs != null && fcvs.Count() > 0)
                {
                    // Keeps only FCVs with at least one operation of the given company. The result
                    // is a deferred query, so each later Count or enumeration reruns it until a
                    // ToList materialises it.
                    fcvs = fcvs.Where(f => f.ListaOperacoes != null &&
                                           f.ListaOperacoes.Count(o => o.CodigoEmpresa == codigoEmpresa) > 0);
                    // With selected codes, an FCV survives if its code list holds any of them; for
                    // example, codes {3,7} keep an FCV that lists {7,9}. Without selected codes,
                    // operacoes becomes empty, which later suppresses every operation item and
                    // limits origin lines to terminals whose operation code is 0.
                    if (operacoes != null && operacoes.Count > 0)
                        fcvs = fcvs.Where(f => f != null && operacoes.Count(o => f.ListaCodigosOperacao != null &&
                                                                                   f.ListaCodigosOperacao.Contains(o)) > 0).ToList();
                    else
                        operacoes = new List<int>();

                    if (listLinhas != null && listLinhas.Count() > 0)
                    {
                        // An FCV with origin lines matches when any of them is in listLinhas. One
                        // without origin lines falls back to the line code of EnlaceAtual and is
                        // dropped when that code is null.
                        fcvs = fcvs.Where(fcv => fcv.LinhasOrigemFCV.Count() > 0 ? fcv.LinhasOrigemFCV.Distinct().Where(e => listLinhas.Contains(e)).Count() > 0 : fcv.EnlaceAtual.CodigoLinha.HasValue && listLinhas.Contains(fcv.EnlaceAtual.CodigoLinha.Value));
                    }

                    this.Operacoes = new List<ItemSelecionavel>();
                    // Gathers the operations of the remaining FCVs and removes repeats using the
                    // default equality of Operacoes.
                    IEnumerable<Operacoes> operacoesList = fcvs.Where(fcv => fcv.ListaOperacoes != null && fcv.ListaOperacoes.Count > 0).SelectMany(fcv => fcv.ListaOperacoes).Distinct();

                    #region Operações
                    if (operacoesList != null && operacoesList.Count() > 0)
                    {
                        //Filtrar FCVs de acordo com as operações
                        if (operacoes != null && operacoes.Count > 0)
                            fcvs = fcvs.Where(f => (f.ListaCodigosOperacao != null && f.ListaCodigosOperacao.Count() > 0 && operacoes.Count(o => f.ListaCodigosOperacao.Contains(o)) > 0) || f.ListaCodigosOperacao == null || f.ListaCodigosOperacao.Count() == 0).ToList();
                        else
                            operacoes = new List<int>();

                        foreach (Operacoes op in operacoesList)
                        {
                            // Only operations among the selected codes become items.
                            if (operacoes.Contains(op.Codigo))
                            {
                                this.Operacoes.Add(new ItemSelecionavel()
                                {
                                    Value = op.Codigo.ToString(),
                                    Text = op.Descricao
                                });
                            }
                        }

                        // Repeats are removed with the item comparer; if a single operation is
                        // left, the list is emptied, so Operacoes is filled only when two or more
                        // remain.
                        this.Operacoes = this.Operacoes.Distinct(ComparadorItemSelecionavel.Instance).ToList();
                        if (this.Operacoes.Count == 1)
                            this.Operacoes = new List<ItemSelecionavel>();
                    }
                    #endregion
                    #region Terminais
                    // Anonymous types compare by property values, so Distinct drops terminals that
                    // share both group code and description.
                    var terminaisList = fcvs.Where(fcv => fcv.TerminaisTR != null && fcv.TerminaisTR.Count > 0)
                                                                     .SelectMany(fcv => fcv.TerminaisTR).Select(t => new
                                                                     {
                                                                         CodigoGrupoEntidade = t.CodigoGrupoEntidade,
                                                                         DescricaoTerminal = t.DescricaoTerminal
                                                                     }).Distinct();
                    if (terminaisList != null && terminaisList.Count() > 0)
                    {
                        // Terminais receives a deferred, text-ordered query and stays unchanged
                        // when no FCV has terminals.
                        this.Terminais = terminaisList.Select(t => new
                        {
                            CodigoGrupoEntidade = t.CodigoGrupoEntidade,
                            DescricaoTerminal = t.DescricaoTerminal
                        }).Distinct().Select(t => new ItemSelecionavel()
                        {
                            Value = t.CodigoGrupoEntidade.ToString(),
                            Text = t.DescricaoTerminal,
                        }).OrderBy(i => i.Text);
                    }
                    #endregion
                    #region Linha Origem

                    //Preenche rota de Origens a partir dos terminais;
                    this.LinhasOrigem = new List<ItemSelecionavel>();
                    // Origin lines come from terminals of FCVs whose line code is absent or
                    // non-negative. A terminal counts when it has a non-blank line identifier and
                    // an operation code that is either selected or 0; for example, with operacoes
                    // {5}, codes 5 and 0 pass, while 6 and null do not.
                    var rotasOrigens = fcvs
                                .Where(fcv => fcv.TerminaisTR != null && fcv.TerminaisTR.Count > 0 && (!fcv.CodigoLinha.HasValue || (fcv.CodigoLinha.HasValue && fcv.CodigoLinha.Value >= 0)))
                                .SelectMany(fcv => fcv.TerminaisTR)
                                .Where(t => !string.IsNullOrWhiteSpace(t.IdentificadorLinha) && t.CodigoOperacao.HasValue && (operacoes.Contains(t.CodigoOperacao.Value) || t.CodigoOperacao.Value == 0))
                                .Select(t => new
                                {
                                    IdentificadorLinha = t.IdentificadorLinha,
                                    Descricao = t.DescricaoLinha
                                })
                                .Distinct();

                    if (rotasOrigens != null && rotasOrigens.Count() > 0)
                    {
                        foreach (var rotaOrigem in rotasOrigens)
                        {
                            // A blank description falls back to the line identifier as the text.
                            LinhasOrigem.Add(new ItemSelecionavel()
                            {
                                Value = rotaOrigem.IdentificadorLinha,
                                Text = string.IsNullOrWhiteSpace(rotaOrigem.Descricao) ? rotaOrigem.IdentificadorLinha : rotaOrigem.Descricao,
                            });
                        }
                        // Repeats are removed by text, so two identifiers with the same
                        // description collapse to the first one.
                        LinhasOrigem = LinhasOrigem.Distinct(ComparadorItemSelecionavelText.Instance).ToList();
                    }

                    // The line text joins identifier and description; for example, "101" and
                    // "Centro" give "101 - Centro".
                    var linhas = fcvs.Select(fcv => new
                    {
                        IdentificadorLinha = fcv.IdentificadorLinha,
                        DescricaoLinha = string.Format("{0} - {1}", fcv.IdentificadorLinha, fcv.DescricaoLinha)
                    }).Distinct();

                    // Maps each line identifier to its sorted, distinct tables. A null identifier
                    // makes ToDictionary throw; the outer catch logs this, and the later lists
                    // stay unset.
                    var linhasTabelasTr = fcvs.GroupBy(fcv => fcv.IdentificadorLinha).Select(g => new
                    {
                        IdentificadorLinha = g.Key,
                        Tabelas = g.Select(i => new ItemSelecionavel()
                        {
                            Value = i.IdentificadorTabela,
                            Text = i.IdentificadorTabela
                        }).Distinct().OrderBy(item => item.Text),
                    }).ToDictionary(c => c.IdentificadorLinha, i => i.Tabelas);

                    // Each line item carries its tables as dependents, looked up by the same
                    // identifier that keyed the dictionary.
                    this.Linhas = linhas.Select(l => new
                    {
                        IdentificadorLinha = l.IdentificadorLinha,
                        DescricaoLinha = l.DescricaoLinha
                    }).Distinct().Select(l => new ItemSelecionavel()
                    {
                        Value = l.IdentificadorLinha.ToString(),
                        Text = l.DescricaoLinha,
                        TipoDependente = Dominio.Comum.Enumeradores.TiposDependentes.INDEPENDENTE,
                        Dependentes = linhasTabelasTr[l.IdentificadorLinha].Distinct(ComparadorItemSelecionavel.Instance).ToList()
                    }).Distinct().OrderBy(i => i.Text).ToList();

                    #endregion
                    #region Veículos
                    // An FCV with a null Veiculo throws here, which ends the constructor through
                    // the outer catch.
                    var veiculosList = fcvs.Select(fcv => new
                    {
                        CodigoVeiculo = fcv.Veiculo.CodigoVeiculo,
                        identificadorVeiculo = fcv.Veiculo.IdentificadorVeiculo
                    }).Distinct();

                    this.Veiculos = veiculosList.Select(v => new
                    {
                        CodigoVeiculo = v.CodigoVeiculo,
                        identificadorVeiculo = v.identificadorVeiculo
                    }).Distinct().Select(v => new ItemSelecionavel()
                    {
                        Value = v.CodigoVeiculo.ToString(),
                        Text = v.identificadorVeiculo,
                    }).Distinct().OrderBy(i => i.Text).ToList();
                    #endregion
                    #region Tabelas
                    var tabelasList = fcvs.Select(fcv => new
                    {
                        IdentificadorTabela = fcv.IdentificadorTabela,
                    }).Distinct();

                    // Like Terminais, Tabelas remains a deferred query that is evaluated each time
                    // it is enumerated.
                    this.Tabelas = tabelasList.Select(t => new
                    {
                        IdentificadorTabela = t.IdentificadorTabela
                    }).Distinct().Select(t => new ItemSelecionavel()
                    {
                        Value = t.IdentificadorTabela,
                        Text = t.IdentificadorTabela
                    }).OrderBy(i => i.Text);
                    #endregion

                    #region Motoristas
                    // This block has its own try, so a failure while reading drivers loses only
                    // Motoristas and keeps the lists already built.
                    try
                    {
                        // A null driver list counts as empty.
                        var motoristasList = fcvs.SelectMany(f => f.LinhasMotoristas ?? new List<LinhaMotorista>()).ToList();
                        if (motoristasList != null && motoristasList.Count() > 0)
                        {
                            // Drivers are deduplicated with their comparer, then offered with
                            // Matricula as the value and Descricao as the text.
                            this.Motoristas = motoristasList.Distinct(Dominio.Operacao.Especificacao.Comparador.ComparadorLinhaMotorista.Instance).Select(f => new ItemSelecionavel()
                            {
                                Text = f.Descricao,
                                Value = f.Matricula,
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and swallowed, so the caller gets an instance whose
                // later lists keep their base values.
                Logger.Error(ex);
            }
        }
    }
}
