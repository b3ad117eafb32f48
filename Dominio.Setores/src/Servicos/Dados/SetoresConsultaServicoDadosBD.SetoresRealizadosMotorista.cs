/*
 * Fills two value objects from database records read through the shared _servicoBD service.
 * CarregarSetoresRealizados gives each realized sector of a driver its operation code and
 * collection intervals. It takes those intervals from manual collection records when any match, or
 * else keeps the ones the sector already has, and then merges intervals separated by less than a
 * configured gap. PreecherTiposReferencias loads a company's reference-type settings for the
 * listed operations and marks the matching entries as checked. Both methods change the object
 * passed in and return that same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Configuration;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.AcoesAuditoria;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.DTO;
using Dominio.Setores;
using InfraEstrutura.Geral.Dominio.UnidadeTrabalho;
using Contexto.Setores;
using Dominio.Setores.Cte.DTO;
using Dominio.Setores.DTO.Listagem;
using Dominio.Setores.Entidades.Embarcador.Logistica;
using Dominio.Setores.Entidades.Embarcador.NotasFiscais;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.Entidades;
using Dominio.Setores.ObjetoValor;

namespace Dominio.Setores.Servicos.Dados
{
  internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
  {
    public Dominio.Setores.ObjetoValor.SetorRealizadoMotorista CarregarSetoresRealizados(Dominio.Setores.ObjetoValor.SetorRealizadoMotorista setorRealizadoMotorista)
    {
      var setoresRealizados = this._servicoBD.CarregarPorCodigoPessoa<Contexto.Setores.Entidades.SetorRealizado>(setorRealizadoMotorista.CodigoPessoa);

      var setoresManuaisColeta = this._servicoBD.CarregarPorCodigoPessoaAplicativo<Contexto.Setores.Entidades.SetorManualColeta>(setorRealizadoMotorista.CodigoPessoa).OrderBy(x => x.CodigoSetorManual).ToList();

      foreach (var setorRealizadoMot in setorRealizadoMotorista.SetoresRealizadoMaster)
      {
        // A sector without a status gets 0, while a status code with no stored record gives null.
        setorRealizadoMot.CodigoOperacao = setorRealizadoMot.CodigoStatus.HasValue ? this._servicoBD.CarregarPorCodigo<Contexto.Setores.Entidades.OperacoesStatusSetores>(setorRealizadoMot.CodigoStatus.Value)?.CodigoOperacao : 0;

        var setorRealizado = setoresRealizados.FirstOrDefault(x => x.Codigo == setorRealizadoMot.Codigo);

        var setoresManuaisColetaFiltrados = setoresManuaisColeta.Where(x => setorRealizado.SetoresManuais.Any(z => z.Codigo == x.CodigoSetorManual));

        // The result is materialized with ToList before the next line replaces SetoresColeta, so
        // the fallback intervals are still there to merge.
        var setoresColeta = (setoresManuaisColetaFiltrados.Any() ? setoresManuaisColetaFiltrados.Select(x => ParseToSetoresColeta(x, setorRealizado)) : setorRealizadoMot.SetoresColeta).ToList();

        setorRealizadoMot.SetoresColeta = new List<Contexto.Setores.Entidades.SetoresColeta>();
        for (int i = 0; i < setoresColeta.Count; i++)
        {
          // The setting is read again on every pass; a missing, unparsable or non-positive value
          // falls back to 15 minutes.
          int.TryParse(System.Configuration.ConfigurationManager.AppSettings["TempoAgrumpamentoViagensEmMinutos"], out int tempoEmMinutos);

          tempoEmMinutos = tempoEmMinutos > 0 ? tempoEmMinutos : 15;

          // The gap is measured from the previous input interval's end. With the default of 15, an
          // interval ending at minute 0 followed by one starting at minute 10 merges, so the last
          // kept interval takes the later end.
          var intervaloAAgrupar = (i > 0 && (setoresColeta[i].DataHoraInicio - setoresColeta[i - 1].DataHoraFim) < TimeSpan.FromMinutes(tempoEmMinutos));

          if (intervaloAAgrupar)
            setorRealizadoMot.SetoresColeta.Last().DataHoraFim = setoresColeta[i].DataHoraFim;
          else
            setorRealizadoMot.SetoresColeta.Add(setoresColeta[i]);
        }
      }

      return setorRealizadoMotorista;
    }

    public Dominio.Setores.ObjetoValor.TiposReferencias PreecherTiposReferencias(int codigoEmpresa, Dominio.Setores.ObjetoValor.TiposReferencias tiposReferencias)
    {
      List<int> listaOperacoesCodigos = tiposReferencias.ListaOperacoes.Select(x => x.Codigo).ToList();
      List<Contexto.Setores.Entidades.EmpresaConfigTipoReferencia> configs = this._servicoBD.Queryable<Contexto.Setores.Entidades.EmpresaConfigTipoReferencia>().Where(x => x.CodigoEmpresa == codigoEmpresa && listaOperacoesCodigos.Contains(x.CodigoSetoresTipoOperacoes)).ToList();

      // Only marks matches as checked and never clears Checked, so flags that were already set
      // stay set.
      tiposReferencias.TipoOperacao.Where(x => configs.Any(y => x.Codigo == y.CodigoTipoReferencia && x.CodigoSetoresTipoOperacoes == y.CodigoSetoresTipoOperacoes)).ToList().ForEach(x => x.Checked = true);

      tiposReferencias.TipoReferencia.ForEach(x =>
      {
        string tipo = x.TipoReferencia.GetEnumDescription();

        // Unlike the operation types, every reference type's flag is overwritten. It is set only
        // when the config's code matches and its Tipo equals the enum's description text.
        x.Checked = configs.Any(y => x.Codigo == y.CodigoTipoReferencia && tipo.Equals(y.Tipo));
      });

      return tiposReferencias;
    }
  }
}
