/*
 * Puts a cache in front of some lookups of another terminal query service and passes the rest
 * straight through to it. Vehicle, FCV-vehicle and terminal-list lookups read the cache first. On
 * a miss they call the wrapped service and store the result with a one-day expiry. The lookups by
 * terminal code or group all go through the terminal list from CarregarTerminais. CarregarTerminal
 * also fills in a missing description and writes the whole list back to the cache. Disposing this
 * object disposes the wrapped service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.Especificacao;
using InfraEstrutura.Geral;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;

namespace Dominio.Terminais.Servicos.Dados
{
    public class TerminaisConsultaServicoTerminaisCache : ITerminaisConsultaServicoTerminais
    {
        private readonly ICache _cache;
        private readonly ITerminaisConsultaServicoTerminais _servico;

        public TerminaisConsultaServicoTerminaisCache(ITerminaisConsultaServicoTerminais servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        public void Dispose()
         => _servico.Dispose();

        public LinhaModelTerminais CarregarDescricaoLinha(string identificadorLinha)
        {
            return _servico.CarregarDescricaoLinha(identificadorLinha);
        }

        public List<PainelAtivo> CarregarPaineisAtivos()
        {
            return _servico.CarregarPaineisAtivos();
        }

       public VeiculoCadeirante CarregarVeiculo(int codigoVeiculo)
        {
            var modelo = _cache.Carregar<VeiculoCadeirante>(GerarChaveCache.GetChaveVeiculos(codigoVeiculo));
            if (modelo == null)
            {
                modelo = _servico.CarregarVeiculo(codigoVeiculo);
                // Only a model with CodigoVeiculo above zero is stored. A null or zero-code result
                // is still returned, but the next call asks the service again.
                if (modelo != null && modelo.CodigoVeiculo > 0)
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetChaveVeiculos(codigoVeiculo), modelo, DateTime.Now.AddDays(1)); //add cache com tempo de expiração
            }
            return modelo;
        }

        public string CarregarIdentificadorTerminal(int codigoGrupoEntidade)
        {
            var lista = CarregarTerminais();
            if (lista != null)
            {
                // The first match wins. If several terminals share the group code, only the first
                // one's Codigo is returned.
                var linhaRetorno = lista.FirstOrDefault(x => x.CodigoGrupo == codigoGrupoEntidade);
                if (linhaRetorno != null)
                    return linhaRetorno.Codigo;
            }

            return null;
        }

        public List<Dominio.Terminais.ObjetoValor.Terminais> CarregarIdentificadorTerminalLista(List<int> codigoGrupoEntidade)
        {
            var lista = CarregarTerminais();
            if (lista != null) 
            {
                // Returns an empty list when no terminal matches. Null is returned only when the
                // terminal list itself is null.
                return lista.Where(x => codigoGrupoEntidade.Contains(x.CodigoGrupo)).ToList();
            }
            return null;
        }

        public List<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais()
        {
            var modelo = _cache.Carregar<List<Dominio.Terminais.ObjetoValor.Terminais>>(GerarChaveCache.GetTerminais());

            // An empty cached list counts as a miss, so an empty terminal list is reloaded from
            // the service on every call.
            if (modelo == null || !modelo.Any())
            {
                modelo = _servico.CarregarTerminais();
                if (modelo != null)
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetTerminais(), modelo, DateTime.Now.AddDays(1)); //add cache com tempo de expiração
            }
            return modelo;
        }

        public VeiculoCadeirante CarregarVeiculoFcv(int codigoFCV)
        {
            var modelo = _cache.Carregar<VeiculoCadeirante>(GerarChaveCache.GetVeiculoFcv(codigoFCV));

            if (modelo == null)
            {
                modelo = _servico.CarregarVeiculoFcv(codigoFCV);
                // Unlike CarregarVeiculo, any non-null result is cached, whatever its vehicle
                // code.
                if (modelo != null)
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetVeiculoFcv(codigoFCV), modelo, DateTime.Now.AddDays(1)); //add cache com tempo de expiração
            }
            return modelo;
        }

        public Dominio.Terminais.ObjetoValor.PlataformaDistanciaTerminal CarregarPlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha)
        {
            var plataformaDistanciaTerminal = _servico.CarregarPlataformaDistancia(cdGrupoEnlaceAtual, cdGrupoProximoEnlace, codigoLinha);
            if (plataformaDistanciaTerminal != null)
                plataformaDistanciaTerminal.Plataforma = plataformaDistanciaTerminal?.Plataforma ?? string.Empty;

            return plataformaDistanciaTerminal;
        }

        public IEnumerable<FcvInativa> CarregarFcvInativasTerminais(int tempoLimite)
        => _servico.CarregarFcvInativasTerminais(tempoLimite);

        public LinhaModelTerminais CarregarDescricaoLinhaPorEmpresa(string identificadorLinha, int codigoEmpresa)
        => _servico.CarregarDescricaoLinhaPorEmpresa(identificadorLinha, codigoEmpresa);

        public string CarregarTerminal(string codigo)
        {
            var terminais = CarregarTerminais();
            var terminal = terminais.FirstOrDefault(x => x.Codigo == codigo);
            if (terminal != null)
            {
                if (string.IsNullOrEmpty(terminal.Terminal))
                {
                    var terminalDescricao = _servico.CarregarTerminal(terminal.CodigoGrupo.ToString()); //carrega o terminal...
                    // An empty or null description is stored as "F", so this terminal is not
                    // queried again while the list stays cached.
                    terminal.Terminal = string.IsNullOrEmpty(terminalDescricao) ? "F" : terminalDescricao;
                    // The terminal object was changed inside the list, so writing the whole list
                    // back under the same key keeps the new description, with a fresh one-day
                    // expiry.
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetTerminais(), terminais, DateTime.Now.AddDays(1));
                }
                return terminal.Terminal;
            }
            // An unknown code gives the same "F" as a terminal whose description could not be
            // found.
            return "F";
        }
    }
}
