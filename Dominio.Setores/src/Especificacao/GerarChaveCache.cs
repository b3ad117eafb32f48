/*
 * Builds the string keys under which sector, alarm-lock, planned-sector, grid and vehicle-status
 * data are cached. Fixed keys are returned as they are, and parameterised keys come from
 * string.Format over a template, with the arguments placed in the {n} slots. Each method maps to
 * exactly one template.
 */
#region Using

using System;

#endregion

namespace Dominio.Setores.Especificacao
{
    public static class GerarChaveCache
    {
        #region atributos
        private static string KEY_SETORES_AREAS_COORDENADAS = "KEY_SETORES_AREAS_COORDENADAS";
        /// <summary>
        /// The lock keys differ only by the COD/CON suffix, so alarm code 5 ("..._COD_5") and a
        /// connection id "5" ("..._CON_5") never collide.
        /// </summary>
        private static string KEY_SETORES_DET_TRAVA_ALARME_COD = "KEY_SETORES_DET_TRAVA_ALARME_COD_{0}";
        private static string KEY_SETORES_DET_TRAVA_ALARME_CON = "KEY_SETORES_DET_TRAVA_ALARME_CON_{0}";
        /// <summary>
        /// The data string goes in verbatim right after "_DT", with no separator: sector 12 and
        /// data "X" give "KEY_SETOR_PLANEJADO_COD_12_DTX".
        /// </summary>
        private static string KEY_SETOR_PLANEJADO = "KEY_SETOR_PLANEJADO_COD_{0}_DT{1}";
        private static string KEY_SETOR_GRID = "KEY_SETOR_GRID";
        /// <summary>
        /// DayOfWeek is formatted by its enum name, so sector 7 on Monday gives
        /// "KEY_SETOR_GRID_COD_7_DIASEMANA_Monday".
        /// </summary>
        private static string KEY_SETOR_GRID_CODIGO = "KEY_SETOR_GRID_COD_{0}_DIASEMANA_{1}";
        private static string KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS = "KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS_{0}";
        /// <summary>
        /// This text is the per-vehicle template without its "_{0}" suffix, so vehicle 42's key
        /// "..._STATUS_42" begins with this key.
        /// </summary>
        private static string KEY_CODIGO_VEICULOS_ULTIMAS_POSICOES_STATUS = "KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS";
        private static string KEY_SETOR_AREA_COD = "KEY_SETOR_AREA_COD_{0}";
        #endregion

        public static string GetKeySetoresAreasCoordenadas()
        {
            return KEY_SETORES_AREAS_COORDENADAS;
        }
        public static string ChaveTravaAlarme(int codigoAlarme)
        {
            return string.Format(KEY_SETORES_DET_TRAVA_ALARME_COD, codigoAlarme);
        }

        /// <summary>
        /// string.Format calls ToString on the object, and a null connectionId yields an empty
        /// suffix ("..._CON_").
        /// </summary>
        public static string ChaveTravaAlarmeConnectionID(object connectionId)
        {
            return string.Format(KEY_SETORES_DET_TRAVA_ALARME_CON, connectionId);
        }

        public static string ChaveSetorArea(int codigo)
        {
            return string.Format(KEY_SETOR_AREA_COD, codigo);
        }

        public static string GetKeySetorPlanejado(int codigoSetor, string data)
        {
            return string.Format(KEY_SETOR_PLANEJADO, codigoSetor, data);
        }

        public static string ChaveSetoresGridCache()
        {
            return KEY_SETOR_GRID;
        }

        public static string ChaveSetoresGridCacheCodigo(int codigoSetor, DayOfWeek diaSemana)
        {
            return String.Format(KEY_SETOR_GRID_CODIGO, codigoSetor, diaSemana);
        }

        public static string ChaveVeiculoUltimaPosicaoStatus(int codigoVeiculo)
        {
            return String.Format(KEY_CODIGO_VEICULO_ULTIMA_POSICAO_STATUS, codigoVeiculo);
        }

        /// <summary>
        /// No arguments are given, and the template has no placeholders, so the template comes back
        /// unchanged.
        /// </summary>
        public static string ChaveVeiculosUltimasPosicoesStatus()
        {
            return String.Format(KEY_CODIGO_VEICULOS_ULTIMAS_POSICOES_STATUS);
        }
    }
}
