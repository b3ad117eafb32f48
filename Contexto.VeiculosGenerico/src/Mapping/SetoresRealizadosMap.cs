using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    /// <summary>
    /// No relationship is configured. CodigoSetor, CodigoVeiculo, CodigoStatus and
    /// CodigoSetorCumprimento are plain values that EF does not check against other tables.
    /// </summary>
    public class SetoresRealizadosMap : EntityTypeConfiguration<SetorRealizado>
    {
        public SetoresRealizadosMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_REALIZADOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.Controle).HasColumnName("CONTROLE");
            Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            Property(t => t.StatusAbertura).HasColumnName("STATUS_ABERTURA");
            Property(t => t.CodigoStatus).HasColumnName("CODIGOSTATUS");
            Property(t => t.ControleEsperado).HasColumnName("CONTROLE_ESPERADO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            // The column name is prefixed and plural (CODIGO_SETORES_CUMPRIMENTO), unlike the
            // property. Keep both in step when renaming.
            Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGO_SETORES_CUMPRIMENTO");
            Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            Property(t => t.Minerado).HasColumnName("MINERADO");
            Property(t => t.Processado).HasColumnName("PROCESSADO");
        }
    }
}
