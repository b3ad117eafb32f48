/*
 * Entity Framework mapping of VinculacaoRegistro onto VINCULACOES_REGISTROS under the schema name
 * "Firebird". It names each column, makes Codigo database-generated and limits Apagado to a
 * required value of at most one character. It also declares a required many-to-one relation: every
 * record must belong to a VinculacaoAgrupamento through CodigoVinculacaoAgrupamento, and that
 * entity's VinculacaoRegistro collection is the inverse side.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping.TabelasVerticais
{
    public class VinculacaoRegistroMap : EntityTypeConfiguration<VinculacaoRegistro>
    {
        public VinculacaoRegistroMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("VINCULACOES_REGISTROS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // This adds to the Codigo configuration begun on the line above, so Codigo gets both
            // its column name and Identity generation, with the value assigned by the database on
            // insert.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.CodigoGrupoFilho).HasColumnName("CODIGO_GRUPO_FILHO");
            Property(t => t.CodigoGrupoPai).HasColumnName("CODIGO_GRUPO_PAI");
            Property(t => t.CodigoVinculacaoAgrupamento).HasColumnName("CODIGO_VINCULACAO_AGRUPAMENTO");
            // Apagado is limited further down to required and at most one character; unlike in
            // TabelasVerticaisRepositoriosMap, it is not marked fixed-length.
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoRegistroPai).HasColumnName("CODIGO_REGISTRO_PAI");
            Property(t => t.CodigoRegistroFisico).HasColumnName("CODIGO_REGISTRO_FISICO");
            // DataDesvinculacao is a nullable DateTime, so this column accepts NULL.
            Property(t => t.DataDesvinculacao).HasColumnName("DATA_DESVINCULACAO");
            // Properties
            Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);

            // Relationships
            HasRequired(t => t.VinculacaoAgrupamento)
                .WithMany(t => t.VinculacaoRegistro)
                .HasForeignKey(d => d.CodigoVinculacaoAgrupamento);
        }
    }
}
