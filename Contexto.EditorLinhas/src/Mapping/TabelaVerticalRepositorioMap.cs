/*
 * Maps the repository entity onto table TAB_VERT_REPOSITORIO, schema "Firebird", for Entity
 * Framework 6; its Codigo is the key that line rows reference through their CodigoGrupo.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class TabelaVerticalRepositorioMap: EntityTypeConfiguration<TabelaVerticalRepositorio>
    {
        public TabelaVerticalRepositorioMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // A null Apagado fails Entity Framework validation on save, since the column is
            // required and fixed at one character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("TAB_VERT_REPOSITORIO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            // The two value columns get only names here, so their length and nullability follow
            // the property types and conventions.
            this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
        }
    }
}
