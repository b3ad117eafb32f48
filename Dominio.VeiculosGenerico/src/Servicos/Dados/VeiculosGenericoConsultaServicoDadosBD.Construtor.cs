using System;
using AutoMapper;
using Contexto.VeiculosGenerico.DB;
using Dominio.Comum.Contratos.Dados;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Atributos

        private readonly IConsultaEntidadesDominioServico<ContextoVeiculosGenerico> _servicoBD;
        private readonly IComumConsultaServicoDados _servicoComum;
        private readonly IRepositoryDapper _repositoryDapper;

        #endregion

        #region Construtores

        public VeiculosGenericoConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoVeiculosGenerico> servicoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;

            // This map goes into the static AutoMapper configuration, which the whole process
            // shares. It is registered again on every construction.
            Mapper.CreateMap<VeiculoPeriodico, VeiculoItemGrid>();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, the finalizer does not run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the query service is disposed here. When called from the finalizer this does
            // nothing, since managed objects may already be finalized.
            if (disposing && _servicoBD != null)
                _servicoBD.Dispose();
        }

        ~VeiculosGenericoConsultaServicoDadosBD()
        {
            Dispose(false);
        }

        #endregion
    }
}
