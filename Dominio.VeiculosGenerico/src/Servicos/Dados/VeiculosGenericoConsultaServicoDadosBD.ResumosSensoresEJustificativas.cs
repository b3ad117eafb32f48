/*
 * Reads, for a vehicle monitoring service, alarm summaries, alarm-event descriptions, recent
 * tracking points, reference-type icons, per-company sensor labels, maintenance flags,
 * justifications and a user's sectors. Most methods load entities through _servicoBD, either all
 * rows of a type or rows matching a VeiculosGenericoEspecificacao, then filter and project them
 * with LINQ. The sector lookup instead runs hand-written SQL through _repositoryDapper.
 * CarregarJustificativas calls the private CarregarConfiguracaoVinculacao twice to find the
 * linkage codes before querying. The state these methods share is the two data-access fields and
 * Logger; none of them writes data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.DB;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Dapper.EntityFramework;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Geral.Especificacoes;
using ConfiguracaoApp = Contexto.VeiculosGenerico.Entidades.ConfiguracaoApp;
using ConfiguracaoAppVinculacao = Contexto.VeiculosGenerico.Entidades.ConfiguracaoAppVinculacao;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;
using DispositivosEventos = Contexto.VeiculosGenerico.Entidades.DispositivosEventos;
using ReferenciaTipo = Contexto.VeiculosGenerico.Entidades.ReferenciaTipo;
using Veiculo = Contexto.VeiculosGenerico.Entidades.Veiculo;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{

    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            // Passes the Parametros and InformacoesDinamicas selectors along with the alarm-code
            // specification and materializes the result into a list.
            return _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme), x => x.Parametros, y => y.InformacoesDinamicas).ToList();
        }

        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            // Reads at most 30000 summary rows. If exactly 30000 come back, more may be pending,
            // so that case is logged as an error while the capped list is still returned.
            var resumos = _servicoBD.CarregarTodos<OperacaoVeiculoAlarmeResumo>().AsQueryable().Take(30000).ToList();
            if (resumos.Count == 30000) Logger.Error(new Exception("Existem 30.000 ou mais alarmes pendentes na tabela OP_VEICULOS_ALARMES_RESUMO"));
            return resumos;
        }

        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            var eventos = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();
            var dispositivosEventos = _servicoBD.CarregarTodos<DispositivosEventos>().AsQueryable();

            // Joins device events to alarm events on the device event code. The description is the
            // user-defined one when it is not null, otherwise the device event's own text.
            var listaAlarmeEvento = (
                   from d in dispositivosEventos
                   join a in eventos
                   on d.Codigo equals a.CodigoEvento
                   select new
                   {
                       // Distinct removes only rows equal in all four fields, so one Codigo can
                       // still appear several times with different descriptions or flags.
                       a.Codigo,
                       Descricao = a.DescricaoUsuario != null ? a.DescricaoUsuario : d.Descricao,
                       a.Alertar,
                       a.Ringar
                   }
                )
                .Distinct()
                .OrderBy(x => x.Codigo).ToList();

            Dictionary<int, AlarmeEventoCache> listaRetorno = new Dictionary<int, AlarmeEventoCache>();
            // Codes are made distinct first, so Add never meets a duplicate key. For each code,
            // the first matching row in the list supplies Alertar (stored as Critico), Descricao
            // and Ringar (stored as Som).
            foreach (int cod in listaAlarmeEvento.Select(x => x.Codigo).Distinct().ToList())
            {
                listaRetorno.Add(cod, new AlarmeEventoCache()
                {
                    CodigoAlarmeEvento = cod,
                    Critico = listaAlarmeEvento.Where(y => y.Codigo == cod).FirstOrDefault().Alertar,
                    Descricao = listaAlarmeEvento.Where(y => y.Codigo == cod).FirstOrDefault().Descricao,
                    Som = listaAlarmeEvento.Where(y => y.Codigo == cod).FirstOrDefault().Ringar,
                });
            }

            return listaRetorno;
        }

        public IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes)
        {
            // Returns an unexecuted query: the filter and projection run only when the caller
            // enumerates it.
            IQueryable<VeiculoAlarme> veiculoAlarmeQuery = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            // Keeps VeiculoAlarme rows whose Codigo is in the given list and maps each to its
            // vehicle and DataHoraAlarme. A vehicle with several matching alarms yields several
            // entries.
            return veiculoAlarmeQuery
                .Where(va => codigosAlarmes.Contains(va.Codigo))
                .Select(va => new UltimaDataAlarmeVeiculo
                {
                    CodigoVeiculo = va.CodigoVeiculo,
                    UltimaAtualizacao = va.DataHoraAlarme.Value
                });
        }

        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // The upper bound is the current UTC time plus one hour, so points stamped up to an
            // hour ahead of now are still accepted.
            var dataAtual = DateTime.UtcNow.AddHours(1);
            IQueryable<RastreamentoHistorico> rastreamentoHistoricoQuery = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            // Filters on DataHoraGMT but ranks on DataHora, keeping the newest `quantidade`
            // points. Example: with points at 10:00, 10:05, 10:10 and 10:15 and quantidade 3, this
            // picks 10:15, 10:10 and 10:05.
            IQueryable<RastreamentoHistorico> result = rastreamentoHistoricoQuery.Where(v => v.CodigoVeiculo == codigoVeiculo && v.DataHoraGMT <= dataAtual).OrderByDescending(v => v.DataHora).Take(quantidade);
            // Re-sorts the selected points oldest first, so the example above returns 10:05,
            // 10:10, 10:15.
            return result.OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// Obtem os dados do TipoReferencia e o caminho do icone de acordo com o codigo e o tipo desejado
        /// </summary>
        /// <param name="codigoTipoReferencia">Código do tipo de referência</param>
        /// <param name="tipoReferencia">Tipo de referência (Cliente/Referência) para a pesquisa em banco</param>
        /// <returns>TipoReferenciaForma que contém o código e o caminho do icone do TipoReferencia of Model</returns>
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia)
        {
            // For an enum value other than Cliente or Referencia, this default instance with unset
            // Codigo and Icone is what gets returned.
            var tipoReferenciaForma = new TipoReferenciaForma();
            switch (tipoReferencia)
            {
                case TipoReferencia.Cliente:
                    // Cliente codes are read from ClienteTipo and Referencia codes from
                    // ReferenciaTipo. Both are reduced to the same code-and-icon shape.
                    ClienteTipo clienteTipo = _servicoBD.CarregarPorCodigo<ClienteTipo>(codigoTipoReferencia);
                    tipoReferenciaForma = new TipoReferenciaForma() { Codigo = clienteTipo.Codigo, Icone = clienteTipo.Icone };
                    break;
                case TipoReferencia.Referencia:
                    ReferenciaTipo referenciaTipo = _servicoBD.CarregarPorCodigo<ReferenciaTipo>(codigoTipoReferencia);
                    tipoReferenciaForma = new TipoReferenciaForma() { Codigo = referenciaTipo.Codigo, Icone = referenciaTipo.Icone };
                    break;
                default:
                    break;
            }
            return tipoReferenciaForma;
        }

		public Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
		{
			// Takes the first SensorEmpresa row for the company, if any.
			var sensorEmpresa = _servicoBD.CarregarTodos<SensorEmpresa>().AsQueryable().FirstOrDefault(r => r.CodigoEmpresa == codigoEmpresa);

			// Each of the nine labels falls back to an empty string when the company has no row or
			// the stored value is null, empty or whitespace, so callers never receive null labels.
			return new Sensores()
			{
				DescricaoColunaSensor1 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoColunaSensor1)) ? sensorEmpresa.DescricaoColunaSensor1 : string.Empty,
				DescricaoColunaSensor2 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoColunaSensor2)) ? sensorEmpresa.DescricaoColunaSensor2 : string.Empty,
				DescricaoColunaSensor3 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoColunaSensor3)) ? sensorEmpresa.DescricaoColunaSensor3 : string.Empty,
				DescricaoTextoAtivoSensor1 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoAtivoSensor1)) ? sensorEmpresa.DescricaoTextoAtivoSensor1 : string.Empty,
				DescricaoTextoAtivoSensor2 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoAtivoSensor2)) ? sensorEmpresa.DescricaoTextoAtivoSensor2 : string.Empty,
				DescricaoTextoAtivoSensor3 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoAtivoSensor3)) ? sensorEmpresa.DescricaoTextoAtivoSensor3 : string.Empty,
				DescricaoTextoInativoSensor1 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoInativoSensor1)) ? sensorEmpresa.DescricaoTextoInativoSensor1 : string.Empty,
				DescricaoTextoInativoSensor2 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoInativoSensor2)) ? sensorEmpresa.DescricaoTextoInativoSensor2 : string.Empty,
				DescricaoTextoInativoSensor3 = (sensorEmpresa != null && !string.IsNullOrWhiteSpace(sensorEmpresa.DescricaoTextoInativoSensor3)) ? sensorEmpresa.DescricaoTextoInativoSensor3 : string.Empty
			};
		}

        /// <summary>
        /// Dados de manutenção e reserva do veículo
        /// </summary>
        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            // Selects vehicles by the given codes and projects only their code and the Manutencao
            // and Reserva flags. The Select is lazy and runs again on each enumeration.
            var lstVeiculos = _servicoBD.CarregarPorEspecificacoes<Veiculo>(VeiculosGenericoEspecificacao.CarregarVeiculosPorCodigo(codigosVeiculos));
            return lstVeiculos.Select(v => new VeiculoManutencao() { CodigoVeiculo = v.Codigo, Manutencao = v.Manutencao, Reserva = v.Reserva });
        }

        /// <summary>
        /// Carrega as justificativas de um aplicativo vinculados a Empresa
        /// </summary>
        /// <param name="regraOrigem">Origem da regra: Rastro, Sinotico, ZM</param>
        /// <param name="codigoEmpresa">Codigo da empresa</param>
        /// <returns>ListaJustativas</returns>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            // codigos de vinculacao configurado para o aplicativo
            var codigosVinculacoes = new List<int>();

            // busca dados para carregar as justificativas
            var justificativa = CarregarConfiguracaoVinculacao(codigoEmpresa, Vinculacoes.Justificativas);
            // A missing configuration is logged and skipped, so the code list can hold zero, one
            // or two linkage codes.
            if (justificativa != null) codigosVinculacoes.Add(justificativa.CodigoVinculacaoTabelas);
            else Logger.Info("Não existe configuração para Justificativas no Sinótico de Veículos", TipoInfoLogger.Erro);

            // busca dados para carregar as justificativas de invalidacao
            var justificativaInval = CarregarConfiguracaoVinculacao(codigoEmpresa, Vinculacoes.JustificativasInvalidacao);
            if (justificativaInval != null) codigosVinculacoes.Add(justificativaInval.CodigoVinculacaoTabelas);
            else Logger.Info("Não existe configuração para Justificativas Inválidas no Sinótico de Veículos", TipoInfoLogger.Erro);

            // especificacao para carregar todas as justificativas do aplicativo
            var especificacao = VeiculosGenericoEspecificacao.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigosVinculacoes);

            // lista com todas as justificativas do aplicativo
            var lstJustificativas = _servicoBD.CarregarPorEspecificacoes<Justificativas>(especificacao);

            // retorna os objetos separados de acordo com os codigos de vinculacao
            return new ListaJustificativas
            {
                Justificativas = justificativa != null ? lstJustificativas.Where(j => j.CodigoVinculacao == justificativa.CodigoVinculacaoTabelas).ToList() : new List<Justificativas>(),
                JustificativasInvalidacao = justificativaInval != null ? lstJustificativas.Where(j => j.CodigoVinculacao == justificativaInval.CodigoVinculacaoTabelas).ToList() : new List<Justificativas>(),
            };
        }

        /// <summary>
        /// Carrega a configuração do aplicativo e a vinculaçãov
        /// </summary>
        /// <param name="codigoEmpresa">Codigo da empresa</param>
        /// <param name="nomeVinculacao">Nome da vinculacao (ou identificador da vinculacao) para reupearar do aplicativo</param>
        /// <returns>ConfiguracaoAppVinculacao</returns>
        ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, Vinculacoes nomeVinculacao)
        {
            // busca dados do aplicativo vinculado a empresa
            var app = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppVinculacao)
                .FirstOrDefault(x => x.NomeAplicativo.Equals(MnmonicoAplicacao.Sinotico.Descricao()) && x.CodigoEmpresa == codigoEmpresa);

            // Returns null when the company has no such application, or when none of its linkages
            // has an Identificador equal to the description of the requested Vinculacoes value.
            // CarregarJustificativas handles both cases the same way.
            if (app != null)
            {
                // busca o codigo de vinculacao com o identificador passado para a funcao
                return app.ConfiguracaoAppVinculacao.FirstOrDefault(x => x.Identificador.Equals(nomeVinculacao.Descricao()));
            }
            return null;
        }

        /// <summary>
        /// Carrega os setores do usuario
        /// </summary>
        /// <param name="codigoUsuario">Codigo do usuario logado no sinotico</param>
        /// <returns>Lista de Setor</returns>
        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            // Walks from the user's sector groups through group-to-sector-operation links to
            // sectors, their operation and their macro-sector. Only sectors whose APAGADO flag is
            // 'F' are kept. Column aliases match the Setor property names so Dapper can map them.
            // The user code is inserted at {0} by string.Format.
            const string consultaSql = @"
                SELECT S.APAGADO, S.APELIDO, S.ATIVO, S.CENTRO_LATITUDE CENTROLATITUDE, S.CENTRO_LONGITUDE CENTROLONGITUDE, S.CHAVE_ESTRANGEIRA CHAVEESTRANGEIRA, S.CODIGO, S.CODIGOMACROSETOR, S.CODIGOTIPO, 
                    S.COR, S.COR_DIST_MAX CORDISTANCIAMAXIMA, S.COR_DIST_MIN CORDISTANCIAMINIMA, S.COR_TPO_MAX CORTIPOMAX, S.COR_TPO_MIN CORTIPOMIN, S.CRC, S.DESCRICAO, S.FREQUENCIA, S.GARAGEM, 
                    S.TOLERANCIA_DIST_MAX TOLERANCIADISTANCIAMAXIMA, S.TOLERANCIA_DIST_MIN TOLERANCIADISTANCIAMINIMA, S.TOLERANCIA_TPO_MAX TOLERANCIATIPOMAXIMO, S.TOLERANCIA_TPO_MIN TOLERANCIATIPOMINIMO, 
                    S.TURNO, S.VERIFICA_INCONFORMIDADE VERIFICAINCONFORMIDADE, S.VERIFICA_PACMAN VERIFICAPACMAN, S.VERIFICA_TRECHO_DESABILITADO, O.CODIGO CODIGOOPERACAO, O.DESCRICAO OPERACAO, MS.DESCRICAO MACROSETOR
                FROM USUARIOS_GRUPOS_SETOR UGS
                JOIN SETORES_GRUPOS_SETORES SGS ON UGS.CODIGOGRUPO = SGS.CODIGOGRUPO
                JOIN OPERACOES_SETORES OS ON SGS.CODIGOSETOROPERACAO = OS.CODIGO
                JOIN SETORES S ON OS.CODIGOSETOR = S.CODIGO
                JOIN OPERACOES O ON OS.CODIGOOPERACAO = O.CODIGO
                JOIN MACROSETORES MS ON S.CODIGOMACROSETOR = MS.CODIGO
                WHERE S.APAGADO = 'F' AND UGS.CODIGOUSUARIO = {0}";
            // The list is read with the executeTransaction option set to true.
            var lstOperacoesDropup = _repositoryDapper.GetList<Setor>(string.Format(consultaSql, codigoUsuario), executeTransaction: true);
            // A sector reachable through several groups or operations comes back in several rows.
            // DistinctBy keeps the first row per sector Codigo, so the operation fields on the
            // result come from whichever row was read first.
            return lstOperacoesDropup.DistinctBy(x => x.Codigo).ToList();
        }
    }
}
