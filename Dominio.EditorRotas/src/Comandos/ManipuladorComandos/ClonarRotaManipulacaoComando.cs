/*
 * Clones an active route into a temporary route through a stored procedure and returns the new
 * temporary route's code. It refuses the clone when a temporary route already points at the active
 * one. After cloning, it fills in any blank segment instructions from the turn geometry of the
 * route's ordered points: a bearing per leg, the angle at each point, and the turn side give one
 * instruction per point. Any exception is logged and becomes a failure response rather than
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using Comum.Geral.DTO;
using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.Especificacao;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Handles ClonarRotaComando against ContextoEditorRotas; the whole command runs through the
    /// generic base handler's Repositorio.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class ClonarRotaManipulacaoComando : ManipuladorComandoGenerico<ClonarRotaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Passes RepositorioTipoComandoTransacao.Sim and Serializable isolation to the base, so
        /// the duplicate check and the clone are meant to run in a single serialized transaction.
        /// </summary>
        public ClonarRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto) : base(contexto,
            RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Método responsável por clonar a rota ativa em uma rota temporária
        /// </summary>
        public override IRespostaComando ExecutarComando(ClonarRotaComando comando)
        {
            try
            {
                // Despite its name, rotaAtiva holds temporary routes already linked to the
                // command's active route code; finding any means a clone exists.
                var rotaAtiva = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTempPorCodigoRotaAtiva(comando.CodigoRota)).ToList();

                if (rotaAtiva != null && rotaAtiva.Count > 0)
                {
                    return new RespostaComandoGenerico<string>
                    {
                        IsSucesso = false,
                        Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RotaClonadaJaExiste)
                    };
                }

                // Procedure parameters are passed by name; the procedure returns the code of the
                // new temporary route.
                var dic = new Dictionary<string, object>
                {
                    {"CODIGO_DUPLICACAO", comando.CodigoRota},
                    {"CLONE", 1},
                    {"TEMP", 0}
                };

                //Efetua o clone de rota ativa (utilizado para exibição)
                var codigoTemp = Repositorio.ExecutarProcedure<int>("PROC_DUPLICAR_ROTA", dic);

                //Pego a rota temp que foi clonada
                var rotaTemp = Repositorio.CarregarPorCodigo<SetorRotaTemp>(codigoTemp);

                //Adiciono que minha rota temporaria foi clonada da minha rota Ativa
                rotaTemp.CodigoRotaAtiva = comando.CodigoRota;

                // Persists the CodigoRotaAtiva link before the segments are read, which is the
                // link the duplicate check above looks up.
                Repositorio.SaveChanges();

                // Segments are ordered by Sequencia, though each one is matched to its instruction
                // through PtFim rather than through its position in this list.
                var trechosTemp =
                    Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTrechoTemp(rotaTemp.Codigo))
                        .OrderBy(x => x.Sequencia)
                        .ToList();

                // Instructions are computed only when at least one segment lacks one, and segments
                // that already have an instruction keep it.
                if (trechosTemp.Any(x => string.IsNullOrEmpty(x.Instrucao)))
                {
                    var instrucoes = BuscarInstrucoes(rotaTemp.Codigo);
                    foreach (var trecho in trechosTemp)
                    {
                        if (string.IsNullOrEmpty(trecho.Instrucao))
                        {
                            // instrucoes holds one entry per distinct point, the first point
                            // included, so the segment's last point is read at PtFim-1. A segment
                            // with no PtFim gets no instruction.
                            trecho.Instrucao = trecho.PtFim.HasValue ? instrucoes[trecho.PtFim.Value - 1].ToString() : null;
                            // Each filled segment is marked for update, and a single SaveChanges
                            // below writes them all.
                            Repositorio.Atualizar(trecho);
                        }
                    }
                    Repositorio.SaveChanges();
                }

                // Resposta carries the new temporary route code as text.
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RotaClonadaComSucesso),
                    Resposta = codigoTemp.ToString()
                };
            }
            catch (DbEntityValidationException ex)
            {
                // Concatenates one formatted line per failing entity (type name and state)
                // followed by one line per property error, then logs them as one exception; the
                // caller only receives the generic failure message.
                var erros = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    erros += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaValidacaoEntityFalha), validationErrors.Entry.Entity.GetType().Name,
                        validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        erros += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaValidacaoEntityPropriedadeFalha), validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erros));

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RotaClonadaFalha)
                };
            }
            catch (Exception ex)
            {
                // Any other failure, including one raised by the procedure or the repository, is
                // logged and reported the same way.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.RotaClonadaFalha)
                };
            }
        }

        /// <summary>
        /// Loads the temporary route's points ordered by Sequencia and keeps only the first point
        /// of each Sequencia value. It returns one instruction per remaining point in that order.
        /// Example: sequences 1, 2, 2, 3 give three points, and the list is [SigaEmFrente, computed
        /// turn, FimRota].
        /// </summary>
        private List<int> BuscarInstrucoes(int codigo)
        {
            var pontosTemp = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaPontoTemp(codigo)).OrderBy(x => x.Sequencia)
                .ToList();

            var rotasPontos =
                pontosTemp.Select(x => new PontosTrecho { Latitude = x.Latitude.Value, Longitude = x.Longitude.Value, Sequencia = x.Sequencia.Value })
                    .DistinctBy(m => new { m.Sequencia })
                    .ToList();

            for (var i = 0; i < rotasPontos.Count; i++)
            {
                //No início da rota não há ponto anterior
                var positionPrevious = i > 0 ? rotasPontos[i - 1] : null;
                //No fim da rota não há próximo ponto
                var positionNext = i < rotasPontos.Count - 1 ? rotasPontos[i + 1] : null;
                rotasPontos[i].Instrucao = GetDirections(positionPrevious, rotasPontos[i], positionNext);
            }

            return rotasPontos.Select(c => c.Instrucao).ToList();
        }

        /// <summary>
        /// Picks an instruction from the interior angle at the current point, where 180 is straight
        /// ahead and values near 0 mean a near reversal, and from the turn side. Example: an angle
        /// of 90 with a right turn gives VireADireita. An angle of exactly 0 matches no band and
        /// stays SigaEmFrente.
        /// </summary>
        private int GetDirections(PontosTrecho positionPrevious, PontosTrecho positionCurrent, PontosTrecho positionNext)
        {
            double previous = 0;
            double next = 0;
            // Default kept for the first point, which has no predecessor, and for a route of one
            // point.
            var instrucao = EnumRotasTrechosInstrucoes.SigaEmFrente;


            if (positionNext != null && positionPrevious != null)
            {
                previous = ComputeAngleBasedOnTrueNorth(positionPrevious, positionCurrent);
                next = ComputeAngleBasedOnTrueNorth(positionCurrent, positionNext);

                var angle = ComputeAngleBetweenThreePoints(positionPrevious, positionCurrent, positionNext);
                // NaN appears when two consecutive points coincide (0/0) or rounding pushes the
                // cosine outside ±1.
                if (!double.IsNaN(angle))
                {
                    var isToRight = IsToRight(next, previous);
                    if (angle > 0 && angle <= 10)
                        instrucao = (isToRight ? EnumRotasTrechosInstrucoes.VireAcentuadamenteADireita : EnumRotasTrechosInstrucoes.VireAcentuadamenteAEsquerda);
                    else if (angle > 10 && angle <= 45)
                        instrucao = (isToRight ? EnumRotasTrechosInstrucoes.SigaDiagonalDireita : EnumRotasTrechosInstrucoes.SigaDiagonalEsquerda);
                    else if (angle > 45 && angle <= 135)
                        instrucao = isToRight ? EnumRotasTrechosInstrucoes.VireADireita : EnumRotasTrechosInstrucoes.VireAEsquerda;
                    else if (angle > 135 && angle <= 170)
                        instrucao = isToRight ? EnumRotasTrechosInstrucoes.SigaLevementeADireita : EnumRotasTrechosInstrucoes.SigaLevementeAEsquerda;
                    else if (angle > 170 && angle <= 180)
                        instrucao = EnumRotasTrechosInstrucoes.SigaEmFrente;
                }
                else
                    instrucao = EnumRotasTrechosInstrucoes.SigaEmFrente;
            }
            // Only the last point of a route with at least two points gets FimRota.
            if (positionPrevious != null && positionCurrent != null && positionNext == null)
            {
                instrucao = EnumRotasTrechosInstrucoes.FimRota;
            }

            // The enum value is returned as an int and later stored as text on the segment.
            return instrucao.GetHashCode();
        }
        /// <summary>
        /// Wraps the bearing change into [-180, 180]; a positive change means turning clockwise,
        /// which is to the right. Example: previous 530 (bearing 170) and next 190 (bearing -170)
        /// give -340, which wraps to 20, so the turn is to the right.
        /// </summary>
        private bool IsToRight(double next, double previous)
        {
            var result = next - previous;
            if (result < -180)
            {
                result += 360;
            }
            else if (result > 180)
            {
                result -= 360;
            }
            return result > 0;
        }

        /// <summary>
        /// Treats latitude and longitude as flat coordinates and applies the law of cosines. The
        /// sides are previous–current and current–next, and the side opposite the current point is
        /// previous–next. The result is the angle at the current point in degrees.
        /// </summary>
        private double ComputeAngleBetweenThreePoints(PontosTrecho positionPrevious, PontosTrecho positionCurrent, PontosTrecho positionNext)
        {
            double deltaLatAb = Math.Sqrt(Math.Pow(positionCurrent.LatitudeDouble - positionPrevious.LatitudeDouble, 2) +
                                          Math.Pow(positionCurrent.LongitudeDouble - positionPrevious.LongitudeDouble, 2));

            double deltaLatBc = Math.Sqrt(Math.Pow(positionCurrent.LatitudeDouble - positionNext.LatitudeDouble, 2) +
                                          Math.Pow(positionCurrent.LongitudeDouble - positionNext.LongitudeDouble, 2));

            double deltaLatCb = Math.Sqrt(Math.Pow(positionNext.LatitudeDouble - positionPrevious.LatitudeDouble, 2) +
                                          Math.Pow(positionNext.LongitudeDouble - positionPrevious.LongitudeDouble, 2));

            var doubleResult = (deltaLatBc * deltaLatBc + deltaLatAb * deltaLatAb - deltaLatCb * deltaLatCb) /
                    (2 * deltaLatBc * deltaLatAb);

            return Math.Acos(doubleResult) * (180 / Math.PI);
        }

        /// <summary>
        /// Initial great-circle bearing from A to B, measured clockwise from true north.
        /// </summary>
        private double ComputeAngleBasedOnTrueNorth(PontosTrecho latLngA, PontosTrecho latLngB)
        {
            double a1 = (latLngA.LatitudeDouble) * Math.PI / 180.0;
            double a2 = (latLngA.LongitudeDouble) * Math.PI / 180.0;

            double b1 = (latLngB.LatitudeDouble) * Math.PI / 180.0;
            double b2 = (latLngB.LongitudeDouble) * Math.PI / 180.0 - a2;

            var fAngle = 180.0 * Math.Atan2(Math.Sin(b2) * Math.Cos(b1),
                                 Math.Cos(a1) * Math.Sin(b1) - Math.Sin(a1) * Math.Cos(b1) * Math.Cos(b2)) / Math.PI;
            // Normalizes the bearing into [-180, 180).
            fAngle = ((fAngle + 180) % 360 + 360) % 360 - 180;
            // Shifts the bearing into [180, 540); IsToRight uses only differences of two bearings,
            // so the offset cancels. Example: due east, 90, becomes 450.
            var firstCalc = fAngle += 360;
            return firstCalc > 0 ? firstCalc : firstCalc;
        }


    }
}
