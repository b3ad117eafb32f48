/*
 * Builds query specifications over summons-alarm links, driver summonses and summons
 * configurations. Each is a predicate wrapped in EspecificacaoDireta for a repository to filter
 * by, and the alarm-code list version joins one predicate per code with OR.
 */
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Mapeamentos;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;

namespace Dominio.Motoristas.Especificacao
{
    public static class MotoristaEspecificacao
    {
        #region Criterios Vinculo Convocacao e Alarmes

        #region Publico Metodo

        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarPorCodigoAlarme(int codigoAlarme)
        {
            // Besides the alarm code, only links whose Apagado equals F match.
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(vca => vca.CodigoAlarme == codigoAlarme && vca.Apagado == "F");
        }

        /// <summary>
        /// Example: codes 3 and 8 give "code equals 3 OR code equals 8". A duplicate code adds a
        /// redundant branch, and an empty list returns null, so callers must pass at least one
        /// code.
        /// </summary>
        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarPorCodigosAlarmes(List<int> codigosAlarmes)
        {
            Especificacao<VinculoConvocacaoAlarme> operadores = null;

            foreach (var chave in codigosAlarmes)
            {
                // Each lambda captures its own chave, because each foreach iteration gets a fresh
                // variable, so later codes do not overwrite earlier ones.
                if (operadores == null)
                    operadores = new EspecificacaoDireta<VinculoConvocacaoAlarme>(vca => vca.CodigoAlarme.Equals(chave));

                else
                    operadores |= new EspecificacaoDireta<VinculoConvocacaoAlarme>(vca => vca.CodigoAlarme.Equals(chave));
            }

            return operadores;
        }

        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarPorConvocacao(int codigoConvocacaoMotorista)
        {
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(v => v.CodigoConvocacaoMotorista == codigoConvocacaoMotorista);
        }

        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarPorConvocacaoAlarme(int codigoConvocacaoMotorista, int codigoAlarmeEvento)
        {
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(v => v.CodigoConvocacaoMotorista == codigoConvocacaoMotorista && v.CodigoAlarmeEvento == codigoAlarmeEvento);
        }

        public static IEspecificacao<ConvocacaoMotorista> CarregarConvocacaoPorMatriculaMotorista(string matriculaMotorista)
        {
            // Besides the registration number, only summonses with Status V and Finalizado F
            // match.
            return new EspecificacaoDireta<ConvocacaoMotorista>(c => c.MatriculaMotorista == matriculaMotorista && c.Status == "V" && c.Finalizado == "F");
        }

        public static IEspecificacao<ConfiguracaoConvocacao> CarregarConfiguracaoConvocacaoPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<ConfiguracaoConvocacao>(c => c.CodigoEmpresa == codigoEmpresa);
        }

        #endregion Publico Metodo

        #endregion
    }
}
