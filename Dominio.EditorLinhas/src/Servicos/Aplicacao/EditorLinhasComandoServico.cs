/*
 * Sends line editing commands to the remote EditorLinhas/Comando endpoints through
 * IClienteGenerico. After a successful write it keeps the cached LinhaOV for that line in step.
 * Save and update turn the returned object into a Linha, map it to LinhaOV and store it under the
 * key GerarChaveCache builds from the company and line codes. A screenshot update patches the
 * cached copy only if one already exists. Clone, activate and delete only post their command and
 * return the server's answer.
 */
#region Imports

using AutoMapper;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Comandos;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.Enumeradores;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class EditorLinhasComandoServico : IEditorLinhasComandoServico
    {
        private readonly IClienteGenerico _client;
        private ICache _cache;

        /// <summary>
        /// AutoMapper's static Mapper must hold the Linha to LinhaOV map before SalvarLinha or
        /// AtualizarLinha calls Mapper.Map, so the map is registered here.
        /// </summary>
        public EditorLinhasComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _cache = cache;
            Mapper.CreateMap<Linha, LinhaOV>();
        }

        /// <summary>
        /// codigoEmpresa is not sent to the server; it only forms the cache key. The cache is
        /// touched only when the post returns true and a LinhaOV is already cached for that key. In
        /// that case its Screenshot is replaced and the object is stored again under the same key.
        /// </summary>
        public bool AtualizaScreenshotLinha(byte[] screenshot, int codigoEmpresa, int codigoLinha)
        {
            AtualizaScreenshotLinhaComando comando = new AtualizaScreenshotLinhaComando();
            comando.CodigoLinha = codigoLinha;
            comando.Screenshot = screenshot;

            var exec = _client.PostObject<bool, AtualizaScreenshotLinhaComando>(
                "EditorLinhas/Comando/AtualizaScreenshotLinha", comando);

            if (exec)
            {
                string chaveCache = GerarChaveCache.GestaoLinhasGerarChaveLinha(codigoEmpresa, codigoLinha);

                LinhaOV linhaCache = _cache.Carregar<LinhaOV>(chaveCache);

                if (linhaCache != null)
                {
                    linhaCache.Screenshot = screenshot;
                    _cache.Adicionar(chaveCache, linhaCache);
                }
            }
            return exec;
        }

        public RespostaComando SalvarLinha(LinhaOV linhaOV)
        {
            SalvarLinhaComando comando = new SalvarLinhaComando();
            comando.Linha = linhaOV;

            var response = _client.PostObject<RespostaComando, SalvarLinhaComando>("EditorLinhas/Comando/SalvarLinha", comando);

            // A null or unsuccessful response is returned as is and leaves the cache alone.
            if (response != null && response.Sucesso)
            {
                // The JSON round trip turns Objeto, whatever its runtime type, into a Linha that
                // AutoMapper can map.
                string jsonLinha = response.Objeto.ToJson();
                Linha linha = jsonLinha.FromJson<Linha>();

                LinhaOV linhaCache = Mapper.Map<Linha, LinhaOV>(linha);
                // The key comes from the mapped line's Codigoempresa and Codigo rather than from
                // the LinhaOV that was sent, so the cached copy reflects what the server returned.
                _cache.Adicionar(GerarChaveCache.GestaoLinhasGerarChaveLinha(linhaCache.Codigoempresa, linhaCache.Codigo), linhaCache);
                Logger.Info($"[SalvarLinha] -> Código {linhaCache.Codigo} - Rotogramas {linhaCache.Rotogramas.Count} - Enlaces {linhaCache.LinhasEnlaces.Count} ", TipoInfoLogger.Geral);

                return response;
            }


            return response;
        }

        /// <summary>
        /// Returns the integer that the ClonarLinha endpoint posts back; isCloneOrigem is passed
        /// through unchanged.
        /// </summary>
        public int ClonarLinha(int codigoEmpresa, int codigoLinha, bool isCloneOrigem)
        {
            ClonarLinhaComando comando = new ClonarLinhaComando
            {
                CodigoEmpresa = codigoEmpresa,
                CodigoLinha = codigoLinha,
                IsCloneOrigem = isCloneOrigem
            };

            return _client.PostObject<int, ClonarLinhaComando>("EditorLinhas/Comando/ClonarLinha", comando);
        }

        public RespostaComando AtualizarLinha(LinhaOV linhaOV, int codigoUsuario)
        {
            AtualizarLinhaComando comando = new AtualizarLinhaComando();
            comando.Linha = linhaOV;
            comando.CodigoUsuario = codigoUsuario;

            var response = _client.PostObject<RespostaComando, AtualizarLinhaComando>("EditorLinhas/Comando/AtualizarLinha", comando);

            // Refreshes the cache the same way SalvarLinha does; codigoUsuario travels only inside
            // the command.
            if (response != null && response.Sucesso)
            {
                string jsonLinha = response.Objeto.ToJson();
                Linha linha = jsonLinha.FromJson<Linha>();

                LinhaOV linhaCache = Mapper.Map<Linha, LinhaOV>(linha);
                _cache.Adicionar(GerarChaveCache.GestaoLinhasGerarChaveLinha(linhaCache.Codigoempresa, linhaCache.Codigo), linhaCache);
              
                Logger.Info($"[AtualizarLinha] -> Código {linhaCache.Codigo} - Rotogramas {linhaCache.Rotogramas.Count} - Enlaces {linhaCache.LinhasEnlaces.Count} ", TipoInfoLogger.Geral);
                
                return response; 
            }

            return response;
        }

        /// <summary>
        /// Only posts the command; the cached LinhaOV for the line is left as it was.
        /// </summary>
        public RespostaComando AtivarLinha(int codigoLinha)
        {
            AtivarLinhaComando comando = new AtivarLinhaComando();
            comando.CodigoLinha = codigoLinha;

            return _client.PostObject<RespostaComando, AtivarLinhaComando>("EditorLinhas/Comando/AtivarLinha", comando);
        }

        public RespostaComando ExcluirLinha(int codigoLinha)
        {
            ExcluirLinhaComando comando = new ExcluirLinhaComando();
            comando.CodigoLinha = codigoLinha;

            return _client.PostObject<RespostaComando, ExcluirLinhaComando>("EditorLinhas/Comando/ExcluirLinha", comando);
        }

        /// <summary>
        /// Disposes the client given to the constructor and drops the cache reference, so any later
        /// call here works with a disposed client and a null cache.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
            _cache = null;
        }
    }
}
