/*
 * Maps Usuario to the USUARIOS table in the Firebird schema for Entity Framework 6. The
 * constructor sets the identity key, the string lengths and the single-character flag columns,
 * then names each column. Last, it ties every user to one Empresa and one TipoUsuario through
 * their foreign keys.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class UsuariosMap : EntityTypeConfiguration<Usuario>
    {
        public UsuariosMap()
        {
            this.HasKey(t => t.Codigo);

            // Because the key is database-generated, inserts omit Codigo and EF fills it from the
            // store after SaveChanges.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.Property(t => t.Nome)
                .HasMaxLength(250);

            this.Property(t => t.Senha)
                .HasMaxLength(128);

            // Apagado and the VisualizaMsgSetores, VisualizaMsgCHAT, VisualizaAlarmesVeiculos and
            // IsRestrict flags below are all non-null fixed-length one-character columns.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.UsuarioDataSul)
                .HasMaxLength(64);

            this.Property(t => t.SenhaDataSul)
                .HasMaxLength(128);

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

            this.Property(t => t.IsRestrict)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // CodigoTipoUsuario must have a value because it is the foreign key for the required
            // TipoUsuario relationship below.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();

            this.ToTable("USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // NivelAcesso and CodigoEmpresa have no facets set above, so only their column names
            // are configured for them.
            this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            this.Property(t => t.UsuarioDataSul).HasColumnName("USUARIO_DATASUL");
            this.Property(t => t.SenhaDataSul).HasColumnName("SENHA_DATASUL");
            this.Property(t => t.VisualizaMsgSetores).HasColumnName("VISUALIZA_MSG_SETORES");
            this.Property(t => t.VisualizaMsgCHAT).HasColumnName("VISUALIZA_MSG_CHAT");
            this.Property(t => t.VisualizaAlarmesVeiculos).HasColumnName("VISUALIZA_ALARMES_VEICULOS");
            this.Property(t => t.Email).HasColumnName("EMAIL");
            // The property name differs from its column: IsRestrict is stored in BLOQUEIO_ACESSO,
            // so raw SQL must use the column name.
            this.Property(t => t.IsRestrict).HasColumnName("BLOQUEIO_ACESSO");

            // Both relationships are required, so a user row needs valid CODIGOEMPRESA and
            // CODIGOTIPOUSUARIO values. Users then appear in Empresa.Usuarios and
            // TipoUsuario.Usuarios.
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Usuarios)
                .HasForeignKey(d => d.CodigoEmpresa);

            this.HasRequired(t => t.TipoUsuario)
                .WithMany(t => t.Usuarios)
                .HasForeignKey(d => d.CodigoTipoUsuario);
        }
    }
}
