using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps SetorRealizado to SETORES_REALIZADOS with an identity key and an optional link to a
    /// vehicle.
    /// </summary>
    public class SetoresRealizadosMap : EntityTypeConfiguration<SetorRealizado>
    {
        public SetoresRealizadosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_REALIZADOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            // CodigoVeiculo is the foreign key of the optional Veiculo relationship below, so a
            // run can be saved with no vehicle.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.Controle).HasColumnName("CONTROLE");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            this.Property(t => t.StatusAbertura).HasColumnName("STATUS_ABERTURA");
            this.Property(t => t.CodigoStatus).HasColumnName("CODIGOSTATUS");
            this.Property(t => t.ControleEsperado).HasColumnName("CONTROLE_ESPERADO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            // The property is CodigoSetorCumprimento, but the column is the plural
            // CODIGO_SETORES_CUMPRIMENTO.
            this.Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGO_SETORES_CUMPRIMENTO");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.Processado).HasColumnName("PROCESSADO");
            // Status and CodigoStatus are two separate columns, and both are mapped.
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.DataHoraFinalizacao).HasColumnName("DATAHORA_FINALIZACAO");
            this.Property(t => t.TipoCriacao).HasColumnName("TIPO_CRIACAO");
            this.Property(t => t.Inconformidade).HasColumnName("INCONFORMIDADE");
            this.Property(t => t.InconformidadeTrena).HasColumnName("INCONFORMIDADE_TRENA");
            this.Property(t => t.Reprovado).HasColumnName("REPROVADO");

            // Relationships
            this.HasOptional(t => t.Veiculo)
                .WithMany(t => t.SetorRealizado)
                .HasForeignKey(t => t.CodigoVeiculo);

        }
    }
}
