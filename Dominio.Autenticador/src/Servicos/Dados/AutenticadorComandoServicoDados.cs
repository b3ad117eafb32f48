/*
 * Forwards user, application, folder, login-event and password commands to an IBarramentoComando
 * received in the constructor. Any exception is logged through Logger.Error and turned into a
 * failed RespostaComando. Most public methods pass the command straight through, while
 * SalvarUsuario and AlterarSenhaUsuarioAutenticador first apply password rules and call the bus
 * only when those pass. ResetarSenha draws random passwords until one meets the new-user rules,
 * sends it inside the command and hands it back in the response. The four login-event methods call
 * the bus only for a non-empty batch and keep just its Sucesso flag. Dispose disposes the shared
 * bus, so the instance is not usable for commands afterwards.
 */
using Dominio.Autenticador.Contratos.Dados;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Dominio.Autenticador.Servicos.Dados
{
    /// <summary>
    /// Implements IAutenticadorComandoServicoDados with the command bus as its only state, shared
    /// by every method below.
    /// </summary>
    [ActiveClassUnityDados]
    public class AutenticadorComandoServicoDados : IAutenticadorComandoServicoDados
    {
        #region Propriedades
        /// <summary>
        /// Set once in the constructor and disposed by Dispose, so this instance owns the bus's
        /// lifetime.
        /// </summary>
        readonly IBarramentoComando _barramentoComando;
        #endregion

        #region Construtores

        /// <summary>
        /// Stores the bus as given, with no null check.
        /// </summary>
        public AutenticadorComandoServicoDados(IBarramentoComando barramentoComando)
        {
            _barramentoComando = barramentoComando;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Pattern used by every pass-through method: the bus response is returned unchanged, and
        /// any exception is logged and replaced by a response with Sucesso false and the exception
        /// text in MensagemErro. Callers therefore check Sucesso instead of catching.
        /// </summary>
        public RespostaComando SalvarAplicativoUsuario(SalvarAplicativoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Pass-through with the same logging and error conversion as SalvarAplicativoUsuario.
        /// </summary>
        public RespostaComando PermitirAcessoAplicativosTodosUsuarios(PermitirAcessoAplicativosComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Disposes the bus itself. There is no try block here, so an exception thrown by the bus's
        /// Dispose reaches the caller.
        /// </summary>
        public void Dispose()
        {
            _barramentoComando.Dispose();
        }

        /// <summary>
        /// A user whose Codigo is 0 has not been stored yet, so only then is the password checked
        /// by ValidarSenhaNovoUsuario. For an existing user the command goes to the bus with no
        /// password check.
        /// </summary>
        public RespostaComando SalvarUsuario(SalvarUsuarioComando comando)
        {
            try
            {
                // Starts as success so that, when validation is skipped, the check below still
                // lets the command through.
                RespostaComando resultado = new RespostaComando { Sucesso = true };

                if (comando.Usuario.Codigo == 0)
                    resultado = ValidarSenhaNovoUsuario(comando.Usuario.Senha);

                // A failed validation is returned as is, with its rule message, and the bus is
                // never called.
                if (resultado.Sucesso)
                    resultado = _barramentoComando.EnviarComando(comando);

                return resultado;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando GravarUsuarioLog(GravarUsuarioLogComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Pass-through, with no check on the command before sending.
        /// </summary>
        public RespostaComando BloquearUsuario(BloquearUsuarioComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando RemoverAplicativo(RemoverAplicativoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando RemoverUsuario(RemoverUsuarioComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Each folder method below (rename, save, move, remove) sends its command unchanged and
        /// relies on the bus for any rules.
        /// </summary>
        public RespostaComando RenomearPasta(RenomearPastaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando SalvarPasta(SalvarPastaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando SalvarAplicativoFavorito(AplicativoFavoritoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando SalvarAplicativoPasta(SalvarAplicativoPastaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando AlterarLocalPasta(MoverPastaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando RemoverPasta(RemoverPastaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Pass-through. The import work, if any, happens wherever the bus delivers the command.
        /// </summary>
        public RespostaComando ImportarAplicativosAutenticadorExterno(ImportacaoAutenticadorComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// NovaSenha is checked against SenhaAtual with ValidarSenha. On a rule failure that
        /// response, with its message, is returned and the command is not sent.
        /// </summary>
        public RespostaComando AlterarSenhaUsuarioAutenticador(AlterarSenhaComando comando)
        {
            try
            {
                RespostaComando resultadoValidacao = ValidarSenha(comando.NovaSenha, comando.SenhaAtual);

                if(resultadoValidacao.Sucesso)
                    return _barramentoComando.EnviarComando(comando);
                else
                    return resultadoValidacao;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando SalvarVinculoUsuarioAplicativo(SalvarVinculoUsuarioAplicativoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando VincularUsuario(VincularUsuarioComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);                
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Same pass-through pattern. Only the parameter name differs from the other methods.
        /// </summary>
        public RespostaComando VincularUsuarioDashboard(VincularUsuarioDashboardComando vincularUsuarioDashComando)
        {
            try
            {
                return _barramentoComando.EnviarComando(vincularUsuarioDashComando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando MoverAplicativoHome(MoverAplicativoHomeComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando AtivarVinculoUsuario(AtivarVinculoUsuarioComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Pass-through. Any generated value comes back in the bus's response.
        /// </summary>
        public RespostaComando GerarGuidUsuario(GerarGuidUsuarioComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Sends the batch only when it holds at least one command. A null command, a null Comandos
        /// list or an empty one returns Sucesso false with no MensagemErro and no bus call.
        /// </summary>
        public RespostaComando SalvarEventoLogin(SalvarEventosLoginComando comandos)
        {
            try
            {
                var sucesso = false;

                if(comandos != null && comandos.Comandos != null && comandos.Comandos.Any())
                {
                    // Only the bus's Sucesso flag is kept, so any MensagemErro or Objeto in the
                    // bus response is dropped from the returned response.
                    sucesso = _barramentoComando.EnviarComando(comandos).Sucesso;
                }

                return new RespostaComando { Sucesso = sucesso };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Same guard and Sucesso-only reduction as SalvarEventoLogin, applied to the
        /// summarized-event update batch.
        /// </summary>
        public RespostaComando AlterarEventosLoginSumarizadosComando(AlterarEventosLoginSumarizadosComando comandos)
        {
            try
            {
                var sucesso = false;

                if (comandos != null && comandos.Comandos != null && comandos.Comandos.Any())
                {
                    sucesso = _barramentoComando.EnviarComando(comandos).Sucesso;
                }

                return new RespostaComando { Sucesso = sucesso };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Same guard and reduction as SalvarEventoLogin. An empty batch is reported as a failure,
        /// not as a no-op success.
        /// </summary>
        public RespostaComando SalvarEventoLoginSumarizado(SalvarEventosLoginSumarizadosComando comandos)
        {
            try
            {
                var sucesso = false;

                if (comandos != null && comandos.Comandos != null && comandos.Comandos.Any())
                {
                    sucesso = _barramentoComando.EnviarComando(comandos).Sucesso;
                }

                return new RespostaComando { Sucesso = sucesso };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        public RespostaComando SalvarUsuariosAcesso(SalvarUsuariosAcessoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Same guard and reduction as the other login-event methods, here for the batch that marks
        /// summarized events as counted.
        /// </summary>
        public RespostaComando AlterarEventosLoginSumParaContabilizados(AlterarEventosLoginSumParaContabilizadosComando comando)
        {
            try
            {
                var sucesso = false;

                if (comando != null && comando.Comandos != null && comando.Comandos.Any())
                {
                    sucesso = _barramentoComando.EnviarComando(comando).Sucesso;
                }

                return new RespostaComando { Sucesso = sucesso };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Applies the password-change rules in a fixed order and returns the first failure with
        /// its message, or success when all pass.
        /// </summary>
        private RespostaComando ValidarSenha(string novaSenha, string senhaAnterior)
        {
            // The ?? fallbacks let both arrays be built before the null checks below. The checks
            // themselves still test the original strings.
            var arrNovaSenha = (novaSenha ?? string.Empty).ToCharArray();
            var arrSenhaAnterior = (senhaAnterior ?? string.Empty).ToCharArray();

            // The empty check on senhaAnterior comes first, which keeps senhaAnterior.Length
            // nonzero for the 60% division. Intersect yields distinct shared characters, and that
            // count is divided by the full old length. Example: old "abc12345" (length 8) and new
            // "abc1234zz" share a,b,c,1,2,3,4, and 7/8 = 0.875 > 0.6 is refused. Old "casa1234"
            // and new "casa9876xy" share c,a,s, and 3/8 = 0.375 passes. Then at least 4 digits and
            // 5 letters are needed, counted with Unicode-aware IsDigit and IsLetter.
            if (string.IsNullOrEmpty(senhaAnterior))
                return new RespostaComando { Sucesso = false, MensagemErro = "A senha atual deve ser informada."};

            else if (string.IsNullOrEmpty(novaSenha))
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha deve ser informada."}; 

            else if (senhaAnterior.Equals(novaSenha))
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha deve ser diferente da atual."};

            else if ((double)arrNovaSenha.Intersect(arrSenhaAnterior).Count() / (double)senhaAnterior.Length > 0.6)
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha não pode ter 60% da senha anterior."}; 

            else if (arrNovaSenha.Count(c => Char.IsDigit(c)) < 4)
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha deve ter no mínimo 4 números."}; 

            else if (arrNovaSenha.Count(c => Char.IsLetter(c)) < 5)
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha deve ter no mínimo 5 letras."}; 

            // Stays true only if the whole password alternates letter, digit, letter… from index
            // 0. Even indexes must be letters and odd indexes digits, and the first mismatch ends
            // the scan.
            bool primeiroLetra = true;

            for (int i = 0; i < arrNovaSenha.Length; i++)
            {
                // Example: "a1b2c3d4e5" never mismatches, so it is refused. "ab12cd34ef" fails at
                // index 1 because b is not a digit, so it passes this check.
                if((i % 2) == 0)
                {
                    if (!char.IsLetter(arrNovaSenha[i]))
                    {
                        primeiroLetra = false;
                        break;
                    }
                }
                else
                {
                    if (!char.IsDigit(arrNovaSenha[i]))
                    {
                        primeiroLetra = false;
                        break;
                    }
                }
            }

                // The letter-first pattern is refused with the format message.
                if (primeiroLetra)
                    return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha não pode estar no formado I2B3M4."};

                // Mirror check for digit-first alternation. "1a2b3c4d5e" has 5 digits and 5
                // letters, so it gets past the counts above and is refused here.
                bool primeiroNumero = true;

                for (int i = 0; i < arrNovaSenha.Length; i++)
                {
                    if ((i % 2) == 0)
                    {
                        if (!char.IsDigit(arrNovaSenha[i]))
                        {
                            primeiroNumero = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!char.IsLetter(arrNovaSenha[i]))
                        {
                            primeiroNumero = false;
                            break;
                        }
                    }
                }

                // The digit-first pattern is refused with the same message as the letter-first
                // one.
                if (primeiroNumero)
                    return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha não pode estar no formado I2B3M4." };

            // Reached only when no rule above failed. No message is set.
            return new RespostaComando { Sucesso = true };
        }

        /// <summary>
        /// Same rules as ValidarSenha minus the comparison with a previous password. Used for new
        /// users and as the acceptance test for passwords made by GerarSenhaReset.
        /// </summary>
        private RespostaComando ValidarSenhaNovoUsuario(string senha)
        {
            // The fallback keeps ToCharArray from receiving null. The string check below decides
            // the outcome for null or empty input.
            var arrSenha = (senha ?? string.Empty).ToCharArray();
            
            // Gives empty input its own message. Without this check an empty password would skip
            // the count messages only if the counts passed, which they cannot, so it would hit "4
            // números" instead.
            if (string.IsNullOrEmpty(senha))
                return new RespostaComando { Sucesso = false, MensagemErro = "A senha deve ser informada."};

            else if (arrSenha.Count(c => Char.IsDigit(c)) < 4)
                return new RespostaComando { Sucesso = false, MensagemErro = "A senha deve ter no mínimo 4 números."}; 

            else if (arrSenha.Count(c => Char.IsLetter(c)) < 5)
                return new RespostaComando { Sucesso = false, MensagemErro = "A senha deve ter no mínimo 5 letras."}; 

            // Letter-first alternation check, identical to the one in ValidarSenha.
            bool primeiroLetra = true;

            for(int i = 0; i < arrSenha.Length; i++)
            {
                if((i % 2) == 0)
                {
                    if (!char.IsLetter(arrSenha[i]))
                    {
                        primeiroLetra = false;
                        break;
                    }
                }
                else
                {
                    if (!char.IsDigit(arrSenha[i]))
                    {
                        primeiroLetra = false;
                        break;
                    }
                }
            }

            if (primeiroLetra)
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha não pode estar no formado I2B3M4."};

            // Digit-first alternation check, identical to the one in ValidarSenha.
            bool primeiroNumero = true;

            for (int i = 0; i < arrSenha.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    if (!char.IsDigit(arrSenha[i]))
                    {
                        primeiroNumero = false;
                        break;
                    }
                }
                else
                {
                    if (!char.IsLetter(arrSenha[i]))
                    {
                        primeiroNumero = false;
                        break;
                    }
                }
            }

            if (primeiroNumero)
                return new RespostaComando { Sucesso = false, MensagemErro = "A nova senha não pode estar no formado I2B3M4." };

            // Success with no message. ResetarSenha relies on this Sucesso value to stop its loop.
            return new RespostaComando { Sucesso = true };
        }

        /// <summary>
        /// Generates, stores and returns a fresh password for the user in the command.
        /// </summary>
        public RespostaComando ResetarSenha(ResetarSenhaComando comando)
        {
            try
            {
                var novaSenha = "";

                // Starting from "" forces at least one call to GerarSenhaReset, because an empty
                // password always fails validation. A draw is kept only with at least 4 digits and
                // 5 letters, which in 10 characters leaves room for at most one symbol or extra
                // character. Draws repeat with no upper bound until one passes.
                while (!ValidarSenhaNovoUsuario(novaSenha).Sucesso)
                    novaSenha = GerarSenhaReset();

                // The accepted password is written into the command before sending, so the bus
                // stores this exact value.
                comando.Senha = novaSenha;

                var resultado = _barramentoComando.EnviarComando(comando);
                // The generated password is put in Objeto in plain form so the caller can deliver
                // it. This happens even when the bus reports Sucesso false.
                resultado.Objeto = novaSenha;

                return resultado;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Builds a 10-character string. 40 random bytes are read as ten 4-byte unsigned integers,
        /// and each integer modulo the length of validChars picks one character. Bytes 0–3 give the
        /// first character and bytes 36–39 the last.
        /// </summary>
        private string GerarSenhaReset()
        {
            string validChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%&*()_+=?|{}[],.;:";

            // The using block disposes the random provider once the string has been built.
            using (var rng = new RNGCryptoServiceProvider())
            {
                var bytes = new byte[10 * 4];
                rng.GetBytes(bytes);

                // The cast to uint keeps the modulo non-negative, so every index falls within
                // validChars.
                return new string(Enumerable.Range(0, 10).Select(i => validChars[(int)(BitConverter.ToUInt32(bytes, i * 4) % (uint)validChars.Length)]).ToArray());
            }
        }

        /// <summary>
        /// Pass-through with the shared logging and error conversion.
        /// </summary>
        public RespostaComando SalvarConfiguracaoMapa(SalvarConfiguracaoMapaComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Pass-through. The response says whether the bus removed the link.
        /// </summary>
        public RespostaComando DesvincularUsuarioGis(DesvincularUsuarioGisComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }
        #endregion
    }
}
