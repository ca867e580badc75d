<?xml version="1.0" encoding="utf-8"?>
<!-- NhinReportDao.C62Format: a CDA document as one C62Report (title, time, authoring organization, and the text of
     its sections) in the object list form XmlParser reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cda="urn:hl7-org:v3">
  <xsl:template match="/cda:ClinicalDocument">
    <list>
      <veldania.med.mdo.C62Report>
        <DocTitle><xsl:value-of select="cda:title"/></DocTitle>
        <DocTimeStamp><xsl:value-of select="concat(substring(cda:effectiveTime/@value, 1, 8), '.', substring(cda:effectiveTime/@value, 9, 6))"/></DocTimeStamp>
        <Author><xsl:value-of select="cda:author/cda:assignedAuthor/cda:representedOrganization/cda:name"/></Author>
        <MediaType>text/plain</MediaType>
        <Text>
          <xsl:for-each select="cda:component/cda:structuredBody/cda:component/cda:section">
            <xsl:value-of select="concat(cda:title, ': ', cda:text, '&#10;')"/>
          </xsl:for-each>
        </Text>
      </veldania.med.mdo.C62Report>
    </list>
  </xsl:template>
</xsl:stylesheet>
