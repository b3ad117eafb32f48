/*
 * Builds and holds the option lists behind the filter dropdowns. FiltrosDisponiveis holds the
 * lists and reports whether any of them has entries. FiltrosDisponiveisVE adds device, alarm and
 * group lists, and its constructor fills them from vehicle grid rows, alarm events and the
 * operations table. Vehicle rows drive the group, device and operation lists, and the alarm lists
 * are built only when vehicle rows also exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para itens do dropdown
        Modelo de uso: QueryInterface
        </summary>**/

    public class FiltrosDisponiveis
    {
        /// <summary>
        /// The FiltrosDisponiveisVE constructor sets this to a new empty list, so after that
        /// constructor it is never null.
        /// </summary>
        public List<ItemSelecionavel> Linhas { get; set; }

        public List<ItemSelecionavel> LinhasOrigem { get; set; }

        public List<ItemSelecionavel> Operacoes { get; set; }

        /// <summary>
        /// This and the IEnumerable properties below may hold deferred LINQ queries that run again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<ItemSelecionavel> Veiculos { get; set; }

        public IEnumerable<ItemSelecionavel> Tabelas { get; set; }

        public IEnumerable<ItemSelecionavel> Terminais { get; set; }

        public IEnumerable<ItemSelecionavel> StatusAlarmes { get; set; }

        public IEnumerable<ItemSelecionavel> TiposAlarmes { get; set; }

        public IEnumerable<ItemSelecionavel> Motoristas { get; set; }

        /// <summary>
        /// Each null check is paired with its Count by &amp;&amp;, which binds tighter than ||, so
        /// a null list is skipped instead of throwing. StatusAlarmes, TiposAlarmes and the subclass
        /// lists are not consulted: a filter holding only StatusAlarmes returns false.
        /// </summary>
        public bool ExisteFiltrosDisponiveis
        {
            get
            {
                return (this.Linhas != null && this.Linhas.Count() > 0 ||
                        this.Operacoes != null && this.Operacoes.Count() > 0 ||
                        this.LinhasOrigem != null && this.LinhasOrigem.Count() > 0 ||
                        this.Veiculos != null && this.Veiculos.Count() > 0 ||
                        this.Tabelas != null && this.Tabelas.Count() > 0 ||
                        this.Terminais != null && this.Terminais.Count() > 0 ||
                        this.Motoristas != null && this.Motoristas.Count() > 0);
            }
        }
    }

    /// <summary>
    /// Adds device-related lists; with the parameterless constructor every list, Linhas included,
    /// stays null.
    /// </summary>
    public class FiltrosDisponiveisVE : FiltrosDisponiveis
    {
        /// <summary>
        /// OperacoesVeiculos and OperacoesDispositivos hold the same operations, tagged with
        /// different TipoDependente values.
        /// </summary>
        public IEnumerable<ItemSelecionavel> OperacoesVeiculos { get; set; }
        public IEnumerable<ItemSelecionavel> OperacoesDispositivos { get; set; }
        public IEnumerable<ItemSelecionavel> OperacoesAlarmes { get; set; }
        public IEnumerable<ItemSelecionavel> TiposAlarmesTelemetria { get; set; }
        public IEnumerable<ItemSelecionavel> Dispositivos { get; set; }
        public IEnumerable<ItemSelecionavel> GrupoControle { get; set; }  

        public FiltrosDisponiveisVE()
        {
        }

        /// <summary>
        /// With null or empty filtrosVeiculos only Linhas is set, to an empty list, and everything
        /// else stays null.
        /// </summary>
        public FiltrosDisponiveisVE(IEnumerable<VeiculoItemGrid> filtrosVeiculos, IEnumerable<Contexto.VeiculosGenerico.Entidades.AlarmeEvento> alarmesTelemetria, List<Contexto.VeiculosGenerico.Entidades.Operacoes> operacoes)
        {
            this.Linhas = new List<ItemSelecionavel>();

            // Operacoes reads its colour from operacoes, so operacoes must be non-null whenever
            // vehicle rows exist.
            if (filtrosVeiculos != null && filtrosVeiculos.Count() > 0)
            {   
                // Grupo Controle
                var grupos = filtrosVeiculos
                        .Where(f => f.GrupoControle != null && f.GrupoControle.Count() > 0)
                        .SelectMany(r => r.GrupoControle)
                        .GroupBy(fv => new { fv.CodigoGrupoControle, fv.DescricaoGrupoControle  });

                // Groups are keyed on code and description together, so one code with two
                // descriptions yields two items. Dispositivos, built next, takes one item per row
                // with serial number as both value and text, and is left as a deferred query.
                GrupoControle = grupos.Select(g => new ItemSelecionavel()
                {
                    Value = g.Key.CodigoGrupoControle.ToString(),
                    Text = g.Key.DescricaoGrupoControle
                }).Distinct().OrderBy(g => g.Text).ToList();
                
                // Dados para filtro de dispositivos
                Dispositivos = filtrosVeiculos.Select(d => new ItemSelecionavel()
                {
                    Value = d.NumeroSerie,
                    Text = d.NumeroSerie
                }).Distinct().OrderBy(i => i.Text);                

                // Filtro de operações dos veículos
                 var operacoesVinculadas = filtrosVeiculos
                        .Where(f => f.OperacoesVinculadasVeiculo != null && f.OperacoesVinculadasVeiculo.Count() > 0)
                        .SelectMany(r => r.OperacoesVinculadasVeiculo)
                        .GroupBy(fv => new { fv.CodigoOperacao, fv.DescricaoOperacao });
                
                // SecondValue takes Cor from the first entry of operacoes with the same code; each
                // linked operation code needs a match there, since Cor is read from the result
                // without a null check.
                Operacoes = operacoesVinculadas.Select(v => new ItemSelecionavel()
                        {
                            Value = v.Key.CodigoOperacao.ToString(),
                            Text = v.Key.DescricaoOperacao,
                            SecondValue = operacoes.FirstOrDefault(o => o.Codigo == v.Key.CodigoOperacao).Cor
                        }).Distinct().OrderBy(i => i.Text).ToList();

                // Unlike Operacoes this has no ToList, so the grouping query runs again each time
                // it is enumerated; the same holds for OperacoesDispositivos.
                OperacoesVeiculos = operacoesVinculadas.Select(v => new ItemSelecionavel()
                {
                    Value = v.Key.CodigoOperacao.ToString(),
                    Text = v.Key.DescricaoOperacao,
                    TipoDependente = Dominio.VeiculosGenerico.Enumeradores.TiposDependentes.Veiculos
                }).Distinct().OrderBy(i => i.Text);

                OperacoesDispositivos = operacoesVinculadas.Select(v => new ItemSelecionavel()
                {
                    Value = v.Key.CodigoOperacao.ToString(),
                    Text = v.Key.DescricaoOperacao,
                    TipoDependente = Dominio.VeiculosGenerico.Enumeradores.TiposDependentes.Dispositivos
                }).Distinct().OrderBy(i => i.Text);
                
                // TiposAlarmesTelemetria keeps only events with DispositivosEventos and a
                // non-blank DescricaoUsuario, so its ?? fallback never applies there; identifiers
                // are trimmed and duplicates removed with the given comparer. OperacoesAlarmes
                // groups every alarm by the operation reached through
                // ObjetoAlarme.OperacaoTecnologia.Operacao, so that chain must be non-null for
                // each alarm. Its dependents also keep blank user descriptions and fall back to
                // the device event description only when DescricaoUsuario is null.
                if (alarmesTelemetria != null && alarmesTelemetria.Count() > 0) 
                {
                    // Filtro de tipos de alarmes de telemetria
                    this.TiposAlarmesTelemetria = alarmesTelemetria.Where(v => v.DispositivosEventos != null && !string.IsNullOrWhiteSpace(v.DescricaoUsuario)).Select(v => new ItemSelecionavel()
                    {
                        Value = v.DispositivosEventos.Identificador.Trim(),
                        Text = v.DescricaoUsuario ?? v.DispositivosEventos.Descricao
                    }).Distinct(Dominio.VeiculosGenerico.Especificacao.Comparadores.ComparadorItemSelecionavelTextValue.Instance).OrderBy(i => i.Text);

                    // Filtro de tipos de alarmes de telemetria operacoes
                    var grupoOperacaoAlarmes = alarmesTelemetria.GroupBy(a => new { Codigo = a.ObjetoAlarme.OperacaoTecnologia.Operacao.Codigo, Descricao = a.ObjetoAlarme.OperacaoTecnologia.Operacao.Descricao });
                    
                    // Each operation carries its alarm types as dependents; these use the
                    // DispositivosEventos null check used above.
                    this.OperacoesAlarmes = grupoOperacaoAlarmes.Select(v => new ItemSelecionavel()
                    {
                        Value = v.Key.Codigo.ToString(),
                        Text = v.Key.Descricao,
                        Dependentes = v.Where(fv => fv.DispositivosEventos != null).Select(fv => new ItemSelecionavel()
                        {
                            Value = fv.DispositivosEventos.Identificador.Trim(),
                            Text = fv.DescricaoUsuario ?? fv.DispositivosEventos.Descricao
                        })
                    }).OrderBy(i => i.Text).ToList();
                }
            }            
        }
    }
}
