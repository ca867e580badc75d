<?xml version="1.0" encoding="utf-8"?>
<!-- The DAS parser of the "notes" domain: the service's note list as Report rows (id = the URL of the note's
     content, which GetDetail reads), in the object list form XmlParser reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/notes">
    <list>
      <xsl:for-each select="note">
        <veldania.med.mdo.Report>
          <Id><xsl:value-of select="@href"/></Id>
          <Title><xsl:value-of select="@title"/></Title>
          <Timestamp><xsl:value-of select="@date"/></Timestamp>
          <MimeType><xsl:value-of select="@mimeType"/></MimeType>
        </veldania.med.mdo.Report>
      </xsl:for-each>
    </list>
  </xsl:template>
</xsl:stylesheet>
