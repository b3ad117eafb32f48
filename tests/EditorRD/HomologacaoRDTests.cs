using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.EditorRD
{
    /// <summary>
    /// RD homologation, in bulk and single, through the editor's actions: the RDs' state changes in the database.
    /// </summary>
    public class HomologacaoRDTests
    {
        [Fact]
        public void HomologarEmMassaEHomologarRD_MudamOEstadoDasRDs()
        {
            foreach (var codigo in new[] { 400011, 400012 })
            {
                // History rows are deleted before the RD they reference. The RD is then recreated
                // unhomologated, so every run starts from the same state.
                SiteTeste.Sql("delete from SETORES_MANUAIS_HISTORICOS where CODIGO_SETOR_MANUAL = @p0", codigo);
                SiteTeste.Sql("delete from SETORES_MANUAIS where CODIGO = @p0", codigo);
                SiteTeste.Sql("insert into SETORES_MANUAIS (CODIGO, CODIGO_SETOR, CODIGO_VEICULO, CODIGO_EMPRESA, CODIGO_MACRO, DATA_EXECUCAO, DATAHORA_INSERCAO, APAGADO, HOMOLOGADO, REPROVADO, VERSAO_RECUPERACAO, RECUPERAR_RD_ORIGINAL, CODIGO_OPERACAO) "
                    + "values (@p0, @p0, 1, 2, 1, current_timestamp, current_timestamp, 0, 0, 'F', 0, 0, 0)", codigo);
            }

            // The two RDs go with different origin types, 2 and 3, so one call covers both.
            var emMassa = SiteTeste.Post("EditorRD/HomologarEmMassa", "rds[0].Codigo", "400011", "rds[0].TipoOrigem", "2", "rds[1].Codigo", "400012", "rds[1].TipoOrigem", "3").Texto();
            Assert.Contains("\"IsSucesso\":true", emMassa);
            Assert.Equal(2L, SiteTeste.Sql("select count(*) from SETORES_MANUAIS where CODIGO in (400011, 400012) and HOMOLOGADO = 1"));

            // homologado false reverses the homologation of a single RD. That RD goes back to 0
            // while the other stays homologated.
            var unica = SiteTeste.Post("EditorRD/HomologarRD", "codigo", "400012", "origem", "2", "homologado", "false").Texto();
            Assert.Contains("\"IsSucesso\":true", unica);
            Assert.Equal(0, SiteTeste.Sql("select HOMOLOGADO from SETORES_MANUAIS where CODIGO = 400012"));
        }
    }
}
