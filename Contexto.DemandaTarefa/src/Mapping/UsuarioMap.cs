using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    /// <summary>
    /// Maps users to USUARIOS, each tied to its TipoUsuario through CODIGOTIPOUSUARIO.
    /// </summary>
    public class UsuarioMap : EntityTypeConfiguration<Usuario>
    {
        public UsuarioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database assigns CODIGO on insert. A new user's Codigo is only meaningful after
            // saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Nome)
                .HasMaxLength(250);

            // With this length set, EF validation rejects a Senha longer than 128 characters
            // before it reaches the database.
            this.Property(t => t.Senha)
                .HasMaxLength(128);

            // APAGADO is a required one-character fixed-length flag. A null, empty or longer value
            // fails validation on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.UsuarioDataSul)
                .HasMaxLength(64);

            this.Property(t => t.SenhaDataSul)
                .HasMaxLength(128);

            // The three VISUALIZA flags follow the same rule as APAGADO: required, fixed length,
            // one character.
            this.Property(t => t.VisualizaMsgSetores)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaMsgCHAT)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaAlarmesVeiculos)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Email)
                .HasMaxLength(64);

            // This is required to match the HasRequired(Tipo) relationship below. Every user must
            // point to an existing TipoUsuario.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // NivelAcesso and CodigoEmpresa have no length or required rule here, so their
            // nullability comes only from their CLR types.
            this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            this.Property(t => t.UsuarioDataSul).HasColumnName("USUARIO_DATASUL");
            this.Property(t => t.SenhaDataSul).HasColumnName("SENHA_DATASUL");
            this.Property(t => t.VisualizaMsgSetores).HasColumnName("VISUALIZA_MSG_SETORES");
            this.Property(t => t.VisualizaMsgCHAT).HasColumnName("VISUALIZA_MSG_CHAT");
            this.Property(t => t.VisualizaAlarmesVeiculos).HasColumnName("VISUALIZA_ALARMES_VEICULOS");
            this.Property(t => t.Email).HasColumnName("EMAIL");

            // Relationships
            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Usuarios)
                .HasForeignKey(d => d.CodigoTipoUsuario);
        }
    }
}
