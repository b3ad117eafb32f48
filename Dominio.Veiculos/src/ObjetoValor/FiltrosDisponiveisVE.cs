/*
 * Builds the option lists for a vehicle filter from vehicle grid rows, telemetry alarms and a list
 * of operations that supplies colours. The constructor groups each source by code and description.
 * It turns each group into an ItemSelecionavel, removes duplicates with Distinct and sorts by
 * Text. Operation items get a colour from VerificarCorOperacaoVeiculo.
 */
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Veiculos.Especificacao.Comparador;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.ObjetoValor
{
    public class FiltrosDisponiveisVE : FiltrosDisponiveis
    {
        /// <summary>
        /// filtrosVeiculos is enumerated by Count() and by each query, and again whenever a
        /// deferred property is read, so it must be a collection that can be enumerated repeatedly.
        /// The alarm lists are built only when there are vehicles as well as alarms.
        /// </summary>
        public FiltrosDisponiveisVE(IEnumerable<VeiculoItemGrid> filtrosVeiculos, IEnumerable<AlarmeEvento> alarmesTelemetria, List<Contexto.Comum.Entidades.Operacoes> operacoes)
        {
            #region Filtros Localizacao

            Linhas = new List<ItemSelecionavel>();

            // With no vehicles only Linhas is set, to an empty list; every other list stays null.
            if (filtrosVeiculos != null && filtrosVeiculos.Count() > 0)
            {

                #region Listar Grupo de Controle disponíveis.
                // Vehicles with a null or empty GrupoControle are skipped. A group shared by
                // several vehicles collapses into one group per code and description pair.
                var resultGrupoControle = filtrosVeiculos
                    .Where(f => f.GrupoControle != null && f.GrupoControle.Count() > 0)
                    .SelectMany(r => r.GrupoControle)
                    .GroupBy(fv => new { fv.CodigoGrupoControle, fv.DescricaoGrupoControle });

                GrupoControle = resultGrupoControle
                    .Select(g => new ItemSelecionavel
                    {
                        Value = g.Key.CodigoGrupoControle.ToString(),
                        Text = g.Key.DescricaoGrupoControle,
                    })
                    .Distinct()
                    .OrderBy(g => g.Text)
                    .ToList();

                #endregion
                #region Listar Dispositivos Disponíveis.
                // Deferred query: it is re-evaluated against filtrosVeiculos on every enumeration.
                Dispositivos = filtrosVeiculos
                  // Permite que o número de série seja nulo. (Tratado na view de FiltrosVeiculos)
                  .Select(d => new ItemSelecionavel
                  {
                      Value = d.NumeroSerie,
                      Text = d.NumeroSerie
                  })
                  .Distinct()
                  .OrderBy(i => i.Text);
                #endregion

                #region Listar Operacoes Disponíveis
                // Rows with operation code 0 are left out. The key also holds CodigoEmpresa, so an
                // operation seen under two companies forms two groups. Example: two vehicles of
                // operation 5, "Norte", company 1 form one group, which becomes Value "5" and Text
                // "Norte".
                var filtrosVeiculosPorOperacao = filtrosVeiculos
                   .Where(f => f.CodigoOperacao != 0)
                   .GroupBy(fv => new { fv.CodigoOperacao, fv.DescricaoOperacao, fv.CodigoEmpresa });

                // Of the lists built from the operation groups, this is the only one materialized
                // with ToList and the only one whose items carry a colour in SecondValue. Each
                // group triggers one linear search of operacoes.
                Operacoes = filtrosVeiculosPorOperacao
                   .Select(v => new ItemSelecionavel
                   {
                       Value = v.Key.CodigoOperacao.ToString(),
                       Text = !string.IsNullOrWhiteSpace(v.Key.DescricaoOperacao)
                                   ? v.Key.DescricaoOperacao
                                   : "Operação não encontrada!",
                       SecondValue = VerificarCorOperacaoVeiculo(v.Key.CodigoOperacao, operacoes)
                   }).Distinct().OrderBy(i => i.Text).ToList();


                // OperacoesVeiculos and OperacoesDispositivos are deferred and keep the raw
                // description, without the fallback text.
                OperacoesVeiculos = filtrosVeiculosPorOperacao
                   .Select(v => new ItemSelecionavel
                   {
                       Value = v.Key.CodigoOperacao.ToString(),
                       Text = v.Key.DescricaoOperacao,
                       TipoDependente = TiposDependentes.Veiculo,
                   })
                   .Distinct().OrderBy(i => i.Text);

                OperacoesDispositivos = filtrosVeiculosPorOperacao
                   .Select(v => new ItemSelecionavel
                   {
                       Value = v.Key.CodigoOperacao.ToString(),
                       Text = v.Key.DescricaoOperacao,
                       TipoDependente = TiposDependentes.Dispositivo,
                   })
                   .Distinct().OrderBy(i => i.Text);
                #endregion
                #region Alarmes Telemetria
                if (alarmesTelemetria != null && alarmesTelemetria.Count() > 0)
                {
                    // Alarms with a blank DescricaoUsuario are filtered out, so Text always comes
                    // from DescricaoUsuario here. A null Identificador would throw on Trim.
                    TiposAlarmesTelemetria = alarmesTelemetria
                       .Where(v => v.DispositivosEventos != null && !string.IsNullOrWhiteSpace(v.DescricaoUsuario))
                       .Select(v => new ItemSelecionavel
                       {
                           Value = v.DispositivosEventos.Identificador.Trim(),
                           Text = v.DescricaoUsuario ?? v.DispositivosEventos.Descricao,
                       })
                       .Distinct(ComparadorItemSelecionavelTextValue.Instance)
                       .OrderBy(i => i.Text);

                    // Unlike the filter above, every alarm is grouped here; any alarm with a null
                    // ObjetoAlarme chain throws. Alarms without DispositivosEventos are not dependents.
                    var alrms = alarmesTelemetria.
                        GroupBy(a => new { a.ObjetoAlarme.OperacaoTecnologia.Operacao.Codigo, a.ObjetoAlarme.OperacaoTecnologia.Operacao.Descricao });

                    // One item per operation, whose Dependentes lists every alarm of that
                    // operation that has device events, deferred and not de-duplicated. Here
                    // DescricaoUsuario may be null, in which case the device description becomes
                    // the dependent's Text. A blank but non-null DescricaoUsuario is kept as it
                    // is.
                    OperacoesAlarmes = alrms
                       .Select(v => new ItemSelecionavel
                       {
                           Value = v.Key.Codigo.ToString(),
                           Text = v.Key.Descricao,
                           Dependentes = v.Where(fv => fv.DispositivosEventos != null).Select(fv => new ItemSelecionavel { Value = fv.DispositivosEventos.Identificador.Trim(), Text = fv.DescricaoUsuario ?? fv.DispositivosEventos.Descricao })
                       })
                       .OrderBy(i => i.Text).ToList();
                }
                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Sets none of the lists, so each property declared in this class stays null until
        /// assigned.
        /// </summary>
        public FiltrosDisponiveisVE()
        {
        }

        #region Listar Tipos de Alarmes Disponíveis
        /// <summary>
        /// Operacoes and Linhas, which the constructor also sets, are inherited from
        /// FiltrosDisponiveis.
        /// </summary>
        public IEnumerable<ItemSelecionavel> OperacoesVeiculos { get; set; }
        public IEnumerable<ItemSelecionavel> OperacoesDispositivos { get; set; }
        public IEnumerable<ItemSelecionavel> OperacoesAlarmes { get; set; }
        public IEnumerable<ItemSelecionavel> TiposAlarmesTelemetria { get; set; }
        public IEnumerable<ItemSelecionavel> Dispositivos { get; set; }
        public IEnumerable<ItemSelecionavel> GrupoControle { get; set; }
        #endregion
        /// <summary>
        /// Returns the Cor of the first operation whose Codigo matches, so with duplicate codes
        /// later entries are ignored. operacoes must not be null when any vehicle has a non-zero
        /// operation code, because FirstOrDefault throws on a null source.
        /// </summary>
        private string VerificarCorOperacaoVeiculo(int codigoOperacaoVeiculo, List<Contexto.Comum.Entidades.Operacoes> operacoes)
        {
            Contexto.Comum.Entidades.Operacoes operacao = operacoes.FirstOrDefault(r => r.Codigo.Equals(codigoOperacaoVeiculo));
            if (operacao != null)
                return operacao.Cor;

            // Black is the default colour when the operation is not in the list.
            return "#000000";
        }
    }
}
