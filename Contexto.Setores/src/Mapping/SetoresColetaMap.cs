/*
 * Describes to Entity Framework how the SetoresColeta entity maps onto the SETORES_COLETA table in
 * the Firebird schema. It sets the key, the column names and the shape of Processado, and makes
 * SetorRealizado a required parent linked through CodigoSetorRealizado.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresColetaMap : EntityTypeConfiguration<SetoresColeta>
    {
        /// <summary>
        /// Codigo fits neither the Id nor the type-name-plus-Id key convention, so HasKey is
        /// needed. Identity means the database assigns the value on insert and EF reads it back.
        /// </summary>
        public SetoresColetaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The model declares Processado non-nullable and fixed at exactly one character.
            Property(t => t.Processado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            ToTable("SETORES_COLETA", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetorRealizado).HasColumnName("CODIGOSETORREALIZADO");
            Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.Processado).HasColumnName("PROCESSADO");
            Property(t => t.CodigoHistorico).HasColumnName("CODIGOHISTORICO");
            Property(t => t.DataHoraHistorico).HasColumnName("DATAHORA_HISTORICO");

            // Relationships
            HasRequired(t => t.SetorRealizado)
                .WithMany(t => t.SetoresColeta)
                .HasForeignKey(d => d.CodigoSetorRealizado);
        }
    }
}
