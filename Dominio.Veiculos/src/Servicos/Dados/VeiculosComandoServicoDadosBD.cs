/*
 * Carries out vehicle command operations against the database. It upserts a user's vehicle filter,
 * marks alarms as handled, replaces edited alarms with clones produced by a stored procedure, and
 * inserts alarm video records with a raw query. Entity work goes through repositories built per
 * call over the one injected context, while the video insert uses the Dapper repository.
 * AutoMapper maps are registered on the static Mapper when an instance is built and then copy
 * command fields onto loaded entities. Most methods log failures and return false or null instead
 * of throwing.
 */
using AutoMapper;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Especificacao;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;

namespace Dominio.Veiculos.Servicos.Dados
{
    public class VeiculosComandoServicoDadosBD : IVeiculosComandoServicoDados
    {
        private IContextoComandoDominio<ContextoVeiculos> _contexto;

        private IRepositoryDapper _repositoryDapper;

        public VeiculosComandoServicoDadosBD(IContextoComandoDominio<ContextoVeiculos> contexto, IRepositoryDapper repositoryDapper)
        {
            _repositoryDapper = repositoryDapper;
            _contexto = contexto;

            // Codigo is ignored so that mapping a command onto a stored filter keeps that row's
            // key, and the update targets the same record.
            Mapper.CreateMap<FiltroUsuarioVeiculoComando, FiltroUsuarioVeiculo>()
                .ForMember(fu => fu.Codigo, opt => opt.Ignore());
            Mapper.CreateMap<EditarAlarmeComando, VeiculoAlarme>();
            Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>();
        }

        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            try
            {
                // A null command or a user code of 0 returns false before any database access.
                if (filtroComando == null || filtroComando.CodigoUsuario == 0)
                    return false;

                var spec = VeiculosEspecificacao.CarregarFiltroUsuarioVeiculoPorUsuario(filtroComando.CodigoUsuario);
                var repositorio = new RepositorioComandoDominio<FiltroUsuarioVeiculo, ContextoVeiculos>(_contexto);
                // If several filters match the user, only the first one is updated.
                var filtroVeiculo = repositorio.CarregarPorEspecificacoes(spec, new System.Linq.Expressions.Expression<Func<FiltroUsuarioVeiculo, object>>[] { }).FirstOrDefault();
                // This is an upsert: an existing filter is overwritten from the command, otherwise
                // a new entity is built from the command and added.
                if (filtroVeiculo != null)
                {
                    Mapper.Map(filtroComando, filtroVeiculo);
                    repositorio.Atualizar(filtroVeiculo);
                }
                else
                {
                    filtroVeiculo = filtroComando.ToFiltroUsuarioVeiculo();
                    repositorio.Adicionar(filtroVeiculo);
                }
                // One SaveChanges commits either the update or the insert.
                repositorio.SaveChanges();
                var msg = $@"FiltroVeiculo Salvo para o Usuário ={filtroVeiculo.CodigoUsuario}
                            Veiculos{filtroVeiculo.Veiculos}
                            Dispositivos={filtroVeiculo.Dispositivos}
                            TiposAlarmesTelemetria={filtroVeiculo.TiposAlarmesTelemetria}
                            Operacoes={filtroVeiculo.Operacoes}";
                Logger.Info(msg,TipoInfoLogger.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando)
        {
            try
            {
                List<VeiculoAlarme> alarmes = new List<VeiculoAlarme>();
                var repositorioComando = new RepositorioComandoDominio<VeiculoAlarme, ContextoVeiculos>(_contexto);
                // Each code is loaded and changed in turn, and nothing is committed until the
                // single SaveChanges after the loop.
                foreach (var codigo in comando.Codigos)
                {
                    var alarme = repositorioComando.CarregarPorCodigo(codigo);
                    Mapper.CreateMap<TratarAlarmeComando, VeiculoAlarme>();
                    Mapper.Map(comando, alarme);
                    // Codes with no stored alarm are left out, so the returned list can be shorter
                    // than comando.Codigos.
                    if(alarme != null)
                    {
                        alarme.CodigoUsuario = comando.CodigoUsuario;
                        repositorioComando.Atualizar(alarme);
                        alarmes.Add(alarme);
                    }
                }
                repositorioComando.SaveChanges();
                return alarmes;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando comando)
        {
            try
            {
                object _objectLockCloneAlert = new object();

                List<VeiculoAlarme> alarmesEditados = new List<VeiculoAlarme>();
                var repositorioComando = new RepositorioComandoDominio<VeiculoAlarme, ContextoVeiculos>(_contexto);
                // Each code goes through the same sequence: mark the original, clone it, fill the
                // clone from the command, then move the original's additional info to the clone.
                // Codes with no stored alarm are skipped.
                foreach (var codigo in comando.Codigos)
                {   
                    var alarme = repositorioComando.CarregarPorCodigo(codigo);
                    if (alarme == null)
                        continue;
                    // The original alarm takes the command's historic flags and user, and is
                    // committed before the stored procedure runs.
                    alarme.Estornado = comando.AlarmeHistoricoEstornado;
                    alarme.Processado = comando.AlarmeHistoricoProcessado;
                    alarme.CodigoUsuario = comando.CodigoUsuario;
                    repositorioComando.Atualizar(alarme);
                    repositorioComando.SaveChanges();
                    //Cria o novo alarme, seleciona o codigo do alarme criado e o carrega
                    FbParameter parameter = new FbParameter("CODIGO_ALARME", alarme.Codigo);
                    // Example: editing alarm 10 commits its flags, the procedure returns a new
                    // code such as 25, and alarm 25 is loaded, linked back to 10 through
                    // CodigoAlarmeOrigem, and given the new Processado flag with Estornado set to
                    // "F".
                    int alarmeGeradoId = _contexto.ExecutarProcedure<int>("PROC_CLONAR_ALARME", parameter);
                    VeiculoAlarme alarmeEditado = repositorioComando.CarregarPorCodigo(alarmeGeradoId);
                    //Atualiza alarme criado com os dados retornados da edição liga códigos dos alarmes
                    Mapper.Map(comando, alarmeEditado);
                    alarmeEditado.CodigoAlarmeOrigem = alarme.Codigo;
                    alarmeEditado.Processado = comando.AlarmeNovoProcessado;
                    alarmeEditado.Estornado = "F";
                    alarmeEditado.CodigoUsuario = comando.CodigoUsuario;
                    repositorioComando.Atualizar(alarmeEditado);
                    repositorioComando.SaveChanges();
                    if (alarmeEditado != null)
                    {
                        lock(_objectLockCloneAlert) { alarmesEditados.Add(alarmeEditado); }
                    }
                    //Atualiza as informações adicionais do alarme para o novo Id
                    RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoVeiculos> repositorioInfDin = new RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoVeiculos>(_contexto);
                    // Additional info rows are looked up by the original alarm's code, and each
                    // one is re-pointed to the clone and saved separately.
                    IEnumerable<VeiculoAlarmeInfDin> informacoesAdicionais = repositorioInfDin.CarregarPorEspecificacoes(VeiculosEspecificacao.CarregarInformacoesAdicionaisAlarme(alarme.Codigo));
                    if (informacoesAdicionais != null && informacoesAdicionais.Count() > 0)
                    {
                        informacoesAdicionais.ToList().ForEach(ia =>
                        {
                            ia.CodigoVeiculosAlarmes = alarmeEditado.Codigo;                            
                            repositorioInfDin.Atualizar(ia);
                            repositorioInfDin.SaveChanges();
                        });
                    }
                }
                return alarmesEditados;
            }
            catch (Exception ex)
            {
                // Because each step commits immediately, an exception partway through leaves the
                // earlier alarms already cloned and saved, while the caller receives null.
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Stores a video URL for an alarm of the vehicle.
        /// </summary>
        public void ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo)
        {
            // The vehicle code, timestamp and URL are passed as named query parameters, and
            // exceptions are not caught here.
            _repositoryDapper.Execute(QueryDapper.Veiculos.InsertVeiculosAlarmesIntegracao(), new
            {
                CODIGOVEICULO = veiculoAlarmeVideo.CodigoVeiculo,
                DATAHORA = veiculoAlarmeVideo.Data,
                URL = veiculoAlarmeVideo.Url
            });
        }

        public void Dispose()
        {
            // Only the shared context is disposed here.
            _contexto.Dispose();
        }
    }
}
