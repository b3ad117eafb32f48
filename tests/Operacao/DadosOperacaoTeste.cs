using System;
using Enterprise.Tests.Site;

namespace Enterprise.Tests.Operacao
{
    /// <summary>
    /// Rows of the Operacao and Veiculos screen tests, with codes of their own (2001xx): a company, a
    /// vehicle with three history points around an alarm at 2026-12-10 12:00, and the alarm with its
    /// event. Each test puts them in again, so the tests can run again on the same database.
    /// </summary>
    internal static class DadosOperacaoTeste
    {
        /// <summary>
        /// Vehicle and alarm share code 200101 but sit in different tables; the company takes
        /// 200102.
        /// </summary>
        public const int Empresa = 200102, Veiculo = 200101, Alarme = 200101;

        /// <summary>
        /// Each row is deleted by its code before it is inserted, so running this twice leaves one
        /// copy of each row.
        /// </summary>
        public static void Inserir()
        {
            Linha("EMPRESAS", Empresa, "insert into EMPRESAS (CODIGO, DESCRICAO, ATIVA, APAGADO, CODIGOINSTANCIA, SINOTICO_DETALHES_TEMPO, SINOTICO_DETALHES_DISTANCIA) values (@p0, 'EMPRESA TESTE', 'T', 'F', 1, '00:10:00', 100)");
            Linha("VEICULOS", Veiculo, "insert into VEICULOS (CODIGO, IDENTIFICADOR, DESCRICAO, CODIGOEMPRESA, CODIGOTIPO, APAGADO) values (@p0, '200101', 'VEICULO TESTE', @p1, 1, 'F')", Empresa);
            // All three points share latitude -23571000 and speed 40; only the code, time and
            // longitude change between them.
            var ponto = "insert into RASTREAMENTO_HISTORICO (CODIGO, CODIGOVEICULO, DATAHORA, LONGITUDE, LATITUDE, VELOCIDADE, CODIGO_PENDENCIA, CODIGODISPOSITIVO, PARADO) values (@p0, @p1, @p2, @p3, -23571000, 40, 0, 0, 'F')";
            // The first two points, at 11:55 and 12:05, fall either side of the 12:00 alarm. The
            // third is on the next day at 10:00.
            Linha("RASTREAMENTO_HISTORICO", 200101, ponto, Veiculo, new DateTime(2026, 12, 10, 11, 55, 0), -46650500);
            Linha("RASTREAMENTO_HISTORICO", 200102, ponto, Veiculo, new DateTime(2026, 12, 10, 12, 5, 0), -46651500);
            Linha("RASTREAMENTO_HISTORICO", 200103, ponto, Veiculo, new DateTime(2026, 12, 11, 10, 0, 0), -46652000);
            Linha("DISPOSITIVOS_EVENTOS", 200101, "insert into DISPOSITIVOS_EVENTOS (CODIGO, CODIGOTIPODISPOSITIVO, ENDERECO, POSICAO, APAGADO) values (@p0, 1, 0, 0, 'F')");
            Linha("ALARMES", 200101, "insert into ALARMES (CODIGO, DESCRICAO, CODIGOEMPRESA, APAGADO) values (@p0, 'ALARME TESTE', @p1, 'F')", Empresa);
            Linha("ALARMES_EVENTOS", 200101, "insert into ALARMES_EVENTOS (CODIGO, CODIGOALARME, CODIGOEVENTO, CODIGOTIPOUSUARIO) values (@p0, 200101, 200101, 1)");
            // @p3 fills both the alarm time and the insertion time. The alarm's longitude
            // -46651000 lies between the first point's -46650500 and the second's -46651500.
            Linha("VEICULOS_ALARMES", Alarme, "insert into VEICULOS_ALARMES (CODIGO, CODIGOVEICULO, CODIGOAVL, CODIGODISPOSITIVO, CODIGOALARMEEVENTO, CODIGOEMPRESA, DATAHORA_ALARME, STATUS, LONGITUDE, LATITUDE, REGRA_ORIGEM, DATAHORA_INSERCAO, CODIGO_OPERACAO) values (@p0, @p1, 0, 0, 200101, @p2, @p3, 'P', -46651000, -23571000, 8, @p3, 1)", Veiculo, Empresa, new DateTime(2026, 12, 10, 12, 0, 0));
        }

        private static void Linha(string tabela, int codigo, string insercao, params object[] valores)
        {
            SiteTeste.Sql("delete from " + tabela + " where CODIGO = @p0", codigo);
            // Example: Linha(t, 200101, ponto, 200101, time, -46650500) sends {200101, 200101,
            // time, -46650500}.
            var parametros = new object[valores.Length + 1];
            parametros[0] = codigo;
            valores.CopyTo(parametros, 1);
            SiteTeste.Sql(insercao, parametros);
        }
    }
}
