using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// History entries for manual sectors; the link is optional, so CodigoSetorManual may be null
    /// and an entry can exist without a sector.
    /// </summary>
    public class SetoresManuaisHistoricosMap : EntityTypeConfiguration<SetorManualHistorico>
    {
        public SetoresManuaisHistoricosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_MANUAIS_HISTORICOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetorManual).HasColumnName("CODIGO_SETOR_MANUAL");
            // CodigoSetorRealizado is stored only as a value here, with no relationship configured
            // to completed sectors.
            Property(t => t.CodigoSetorRealizado).HasColumnName("CODIGO_SETOR_REALIZADO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.Tipo).HasColumnName("TIPO");
            Property(t => t.Homologado).HasColumnName("HOMOLOGADO");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            Property(t => t.NomeUsuario).HasColumnName("NOME_USUARIO");
            Property(t => t.ReprovadoFlag).HasColumnName("REPROVADO");

            // Relationships
            HasOptional(t => t.SetorManual)
                .WithMany(t => t.Historicos)
                .HasForeignKey(d => d.CodigoSetorManual);
        }
    }
}
