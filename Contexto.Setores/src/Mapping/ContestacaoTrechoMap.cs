/*
 * Maps the ContestacaoTrecho entity onto the CONTESTACAO_TRECHO table in the Firebird schema for
 * Entity Framework 6. It sets Codigo as the key and names one column per property. It also ties
 * each row to a parent Contestacao and, optionally, to a SetorRotaPacman.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoTrechoMap : EntityTypeConfiguration<ContestacaoTrecho>
    {
        public ContestacaoTrechoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CONTESTACAO_TRECHO", "Firebird");

            Property(t => t.Codigo).HasColumnName("CODIGO");

            Property(t => t.CodigoTrecho).HasColumnName("CODIGO_TRECHO");
            Property(t => t.CodigoContestacao).HasColumnName("CODIGO_CONTESTACAO");
            // The property is Sequencia, but the column is SEQUENCIA_TRECHO.
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA_TRECHO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Aprovado).HasColumnName("APROVADO");

            // Relationships
            HasOptional(t => t.SetorRotaPacman)
                .WithMany(t => t.ContestacaoTrecho)
                .HasForeignKey(d => d.CodigoTrecho);
            // HasRequired means every trecho must point through CodigoContestacao to an existing
            // Contestacao row.
            HasRequired(t => t.Contestacao)
                .WithMany(t => t.ContestacaoTrecho)
                .HasForeignKey(d => d.CodigoContestacao);
        }
    }
}
