/*
 * Keeps two step logs as XML files in Application.persistentDataPath: Save.xml holds a 5×5 board
 * per step and cubeSave.xml a list of cube ranks per step. Each save method writes the whole list
 * when its file is missing and otherwise appends only the list's last entry. The file therefore
 * matches the list only if the method is called once after each new entry. The load methods
 * rebuild the lists in file order and return empty lists when a file is missing; menu3D.loadScen
 * deletes both files on scene load.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;
using System.Xml.Linq;
using System;
using UnityEngine.UI;


public class saveXML
{
    /// <summary>
    /// Layout is Information/step/horizontal (row y)/vertical (cell x), with each cell's LocalPos,
    /// GlobalPos and Rang stored as attribute strings; scene objects and parent links are not
    /// stored.
    /// </summary>
    public void Save(List<node3D[,]> logsMap)
    {
      

        // With no file, every step in logsMap is written, and an empty list yields only an empty
        // Information root.
        if (!File.Exists(getPath() + "/Save.xml"))
        {
            
            XmlDocument xmlDoc = new XmlDocument();


            XmlNode rootNode = xmlDoc.CreateElement("Information");
            xmlDoc.AppendChild(rootNode);

            for (int i = 0; i < logsMap.Count; i++)
            {
                XmlNode step = xmlDoc.CreateElement("step");


                rootNode.AppendChild(step);


                for (int y = 0; y < 5; y++)
                { 
                    XmlNode horizontal = xmlDoc.CreateElement("horizontal");

                    step.AppendChild(horizontal);

                    for (int x=0; x < 5; x++)
                    {
                        XmlElement vertical = xmlDoc.CreateElement("vertical");

                        // Numbers are written with ToString and read back with float.Parse, both
                        // in the current culture, so saving and loading need the same number
                        // format.
                        vertical.SetAttribute("LocalPosX", logsMap[i][y,x].LocalPos.x.ToString());
                        vertical.SetAttribute("LocalPosY", logsMap[i][y,x].LocalPos.y.ToString());
                        vertical.SetAttribute("GlobalPosX", logsMap[i][y,x].GlobalPos.x.ToString());
                        vertical.SetAttribute("GlobalPosY", logsMap[i][y,x].GlobalPos.y.ToString());
                        vertical.SetAttribute("Rang", logsMap[i][y,x].Rang.ToString());


                        horizontal.AppendChild(vertical);

                    }
                   

                }

            }
            xmlDoc.Save(getPath()+ "/Save.xml");
        }
        else
        {

            // With a file, only logsMap[Count - 1] is appended, so an empty list throws here, and
            // every cell of that array must be non-null.
            XDocument xdoc = XDocument.Load(getPath()+ "/Save.xml");

            XElement step = new XElement("step");


            for (int y = 0; y < 5; y++)
            {
                XElement horizontal = new XElement("horizontal");

                for (int x = 0; x < 5; x++)
                {
                    XElement vertical = new XElement("vertical");

                    XAttribute LocalPosX = new XAttribute("LocalPosX", logsMap[logsMap.Count - 1][y, x].LocalPos.x.ToString());
                    XAttribute LocalPosY = new XAttribute("LocalPosY", logsMap[logsMap.Count - 1][y, x].LocalPos.y.ToString());
                    XAttribute GlobalPosX = new XAttribute("GlobalPosX", logsMap[logsMap.Count - 1][y, x].GlobalPos.x.ToString());
                    XAttribute GlobalPosY = new XAttribute("GlobalPosY", logsMap[logsMap.Count - 1][y, x].GlobalPos.y.ToString());
                    XAttribute Rang = new XAttribute("Rang", logsMap[logsMap.Count - 1][y, x].Rang.ToString());

                    vertical.Add(LocalPosX);
                    vertical.Add(LocalPosY);
                    vertical.Add(GlobalPosX);
                    vertical.Add(GlobalPosY);
                    vertical.Add(Rang);

                    horizontal.Add(vertical);



                }


                step.Add(horizontal);

            }


           
           
            xdoc.Element("Information").Add(step);
            xdoc.Save(getPath()+ "/Save.xml");


        }
    }

    /// <summary>
    /// Rebuilds the list in file order; a missing file yields an empty list.
    /// </summary>
    public List<node3D[,]> Load()
    {
        List<node3D[,]> logsMap = new List<node3D[,]>();

    
            if (File.Exists(getPath()+ "/Save.xml"))
            {

                XElement table = XDocument.Parse(File.ReadAllText(getPath()+ "/Save.xml")).Element("Information");
                int step = 0;
                foreach (XElement elementNode in table.Elements("step"))
                {

                    // Each step gets a fresh 5×5 array filled by counting rows into y and cells
                    // into x; more than five of either throws, and fewer leave null entries.
                    logsMap.Add(new node3D[5, 5]);



                    int y = 0;
                    foreach (XElement horizontal in elementNode.Elements("horizontal"))
                    {

                        int x = 0;
                        foreach (XElement vertical in horizontal.Elements("vertical"))
                        {
                            Vector2 GlobalPos;
                            GlobalPos.x = float.Parse(vertical.Attribute("GlobalPosX").Value);
                            GlobalPos.y = float.Parse(vertical.Attribute("GlobalPosY").Value);
                            Vector2 LocalPos;
                            LocalPos.x = float.Parse(vertical.Attribute("LocalPosX").Value);
                            LocalPos.y = float.Parse(vertical.Attribute("LocalPosY").Value);
                            int Rang = int.Parse(vertical.Attribute("Rang").Value);

                            // Nodes come back with a null GameObjektNode and no parent.
                            logsMap[step][y, x] = new node3D(GlobalPos, LocalPos, Rang, null);



                            x += 1;

                        }
                        y += 1;
                    }

                    step += 1;


                }


            }

        return logsMap;
    }

    /// <summary>
    /// Follows the same pattern as Save for cubeSave.xml: each step element holds one cube element
    /// per rank in list order, and steps may differ in length.
    /// </summary>
    public void SaveCoub(List<List<int>> logsThisCube)
    {



        

        if (!File.Exists(getPath()+ "/cubeSave.xml"))
        {

            XmlDocument xmlDoc = new XmlDocument();


            XmlNode rootNode = xmlDoc.CreateElement("Information");
            xmlDoc.AppendChild(rootNode);


            for (int i = 0; i < logsThisCube.Count; i++)
            {
                XmlNode step = xmlDoc.CreateElement("step");


                rootNode.AppendChild(step);


                for (int y = 0; y < logsThisCube[i].Count; y++)
                {

                    XmlElement cube = xmlDoc.CreateElement("cube");


                    cube.SetAttribute("Rang", logsThisCube[i][y].ToString());
                    step.AppendChild(cube);

                }




            }


            xmlDoc.Save(getPath()+ "/cubeSave.xml");
        }
        else
        {

            XDocument xdoc = XDocument.Load(getPath()+ "/cubeSave.xml");

            XElement step = new XElement("step");


            // Appends only the last entry, so the list must not be empty when the file exists; an
            // empty last entry appends an empty step.
            for (int y = 0; y < logsThisCube[logsThisCube.Count-1].Count; y++)
            {

                XElement cube = new XElement("cube");



                XAttribute Rang = new XAttribute("Rang", logsThisCube[logsThisCube.Count - 1][y].ToString());



                cube.Add(Rang);



                step.Add(cube);





            }




            xdoc.Element("Information").Add(step);
            xdoc.Save(getPath() +  "/cubeSave.xml");


        }
    }

    /// <summary>
    /// Reads ranks back per step in document order; a missing file gives an empty list, and an
    /// empty step comes back as an empty inner list.
    /// </summary>
    public List<List<int>> LoadCoub()
    {
        List<List<int>> logsThisCube = new List<List<int>>();
        
       

            if (File.Exists(getPath()+ "/cubeSave.xml"))
            {

                XElement table = XDocument.Parse(File.ReadAllText(getPath()+"/cubeSave.xml")).Element("Information");
                int step = 0;
                foreach (XElement elementNode in table.Elements("step"))
                {

                    logsThisCube.Add(new List<int>());





                    foreach (XElement cube in elementNode.Elements("cube"))
                    {
                        
                        int Rang = int.Parse(cube.Attribute("Rang").Value);




                        logsThisCube[step].Add(Rang);






                    }


                    step += 1;


                }


            }
        

        return logsThisCube;
    }
    
    /// <summary>
    /// Folder for both save files, also used by menu3D.loadScen to delete them.
    /// </summary>
    public string getPath()
    {
        return  Application.persistentDataPath;
    }
}
