/*
 * Maps AssistenteOpMensagens onto ASSISTENTEOP_MENSAGENS with a database-generated key, a length
 * limit on Descricao, and one column per property.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpMensagensMap : EntityTypeConfiguration<AssistenteOpMensagens>
    {
        public AssistenteOpMensagensMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Descricao is capped at 20 characters, shorter than the 50 allowed for alert
            // descriptions; longer text fails EF validation on save unless validation is turned
            // off.
            this.Property(t => t.Descricao)
                .HasMaxLength(20);
            
            // Table & Column Mappings
            this.ToTable("ASSISTENTEOP_MENSAGENS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");            
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.DataInsercao).HasColumnName("DATA_INSERCAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
