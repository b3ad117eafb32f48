/*
 * Maps SetoresTipo to SETORES_TIPO. Unlike the other maps here, it configures Codigo with
 * DatabaseGeneratedOption.None, so the database does not assign the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class SetoresTipoMap : EntityTypeConfiguration<SetoresTipo>
    {
        public SetoresTipoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("SETORES_TIPO", "Firebird");
            // Because Codigo is not generated, the caller must set a unique Codigo before
            // inserting; two new rows left at the default value 0 would collide on the key.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoEmpresa is a plain column with no relationship configured.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
        }
    }
}
