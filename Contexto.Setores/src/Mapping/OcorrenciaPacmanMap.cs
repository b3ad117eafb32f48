/*
 * Maps OcorrenciaPacman onto OCORRENCIA_PACMAN in the "Firebird" schema. Each row depends on two
 * parents: an Ocorrencia and a SetorRotaPacman.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class OcorrenciaPacmanMap : EntityTypeConfiguration<OcorrenciaPacman>
    {
        public OcorrenciaPacmanMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            this.ToTable("OCORRENCIA_PACMAN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOcorrencia).HasColumnName("CODIGO_OCORRENCIA");
            // The long column name CODIGOJUSTIFICATIVATABVERTICAL has no separators, unlike most
            // of the other columns in this table.
            this.Property(t => t.CodigoJustificativaTabVertical).HasColumnName("CODIGOJUSTIFICATIVATABVERTICAL");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.CodigoTrecho).HasColumnName("CODIGO_TRECHO");
            this.Property(t => t.DescricaoJustificativa).HasColumnName("DESCRICAO_JUSTIFICATIVA");

            // Relationships
            this.HasRequired(t => t.Ocorrencia)
                .WithMany(t => t.OcorrenciaPacmans)
                .HasForeignKey(d => d.CodigoOcorrencia);
            // CodigoTrecho is both an ordinary mapped column (CODIGO_TRECHO) and the foreign key
            // to SetorRotaPacman. A change to it moves the row to a different SetorRotaPacman.
            this.HasRequired(t => t.SetorRotaPacman)
                .WithMany(t => t.OcorrenciaPacman)
                .HasForeignKey(d => d.CodigoTrecho);
        }
    }
}
