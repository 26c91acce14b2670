/*
 * Picks one weather for the current map and shows its effect when the game starts. It rolls a
 * number from 0 to 99 against cumulative rates from GameGlobal.mapEditor, then sets a multiplier
 * in GameGlobal.weatherAddition. Awake first creates each prefab, inactive, under this object and
 * resets every multiplier to 1. Start does the roll and subscribes createWeather to
 * GamingUIControler.delegateOnStartGame; OnDestroy removes that subscription. The chosen type is
 * static, so other code reads it through weatherType.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MapWeatherControl : MonoBehaviour
{
    public List<GameObject> weatherPrefab;

    private List<GameObject> _weatherList;

    private List<float> _percentList;
    private List<WeatherType> _weatherTypeList;

    private static WeatherType _selectType;
    public static WeatherType weatherType { get{ return _selectType; } }

    /// <summary>
    /// Built once as running totals, with the matching types in order. Rates 30 and 50 give 30 and
    /// 80, so a roll of 45 picks the second type, and a roll of 80 or more picks nothing.
    /// </summary>
    private List<float> percentList
    {
        get{
            if(_percentList == null)
            {
            	_percentList = new List<float>();
            	_weatherTypeList = new List<WeatherType>();
            	for (int i = 0; i < GameGlobal.mapEditor.weatherRate.Count; ++i)
            	{
            		if(i == 0)
            			_percentList.Add(GameGlobal.mapEditor.weatherRate[i]);
            		else
            			_percentList.Add(_percentList[i - 1] + GameGlobal.mapEditor.weatherRate[i]);

            		_weatherTypeList.Add(GameGlobal.mapEditor.weatherTypeList[i]);
            	}
            }
            return _percentList;
        }
    }

    void Awake()
    {
        _weatherList = new List<GameObject>();
        for (int i = 0; i < weatherPrefab.Count; ++i)
        {
            GameObject weather = Instantiate(weatherPrefab[i]) as GameObject;
            weather.transform.parent = this.transform;

            weather.SetActive(false);
            if(i == 0)
                weather.transform.position = new Vector3(160, 0, -100);
            else if(i == 2)
                weather.transform.position = new Vector3(300, 800, -100);
            else
                weather.transform.position = new Vector3(0, 0, -100);

            _weatherList.Add(weather);
        }


        resetWeatherAdd();
    }

    void Start()
    {
        initWeather();
    }

    #region init weather

    void OnDestroy()
    {
        GamingUIControler.delegateOnStartGame -= createWeather;
    }

    void initWeather()
    {
        // Reset first, so a map without weather reports None.
        _selectType = WeatherType.None;

        if(GameGlobal.mapEditor == null || !GameGlobal.mapEditor.isAddWeather)
            return;

    	if(GameGlobal.mapEditor.weatherRate.Count > 0)
    	{
    		// The integer overload excludes the upper bound, so the roll is 0 to 99.
    		int num = UnityEngine.Random.Range(0, 100);
    		for (int i = 0; i < percentList.Count; ++i)
    		{
                
    			if(num < percentList[i])
    			{
    				_selectType = _weatherTypeList[i];
    				initWeatherAdd(_selectType);
    				break;
    			}
    		}
    	}

        // Only reached when the map has weather enabled.
        GamingUIControler.delegateOnStartGame += createWeather;
    }

    void createWeather()
    {
    	if(GameGlobal.mapEditor.weatherRate.Count > 0)
    	{
    		for (int i = 0; i < _weatherList.Count; ++i)
    		{
    			// Turns on each instance whose Weather component matches the rolled type.
    			if(_weatherList[i].GetComponent<Weather>().type == _selectType)
    			{
    				_weatherList[i].SetActive(true);
    			}
    		}
    	}
    }

    void resetWeatherAdd()
    {
        for (int i = 0; i < GameGlobal.weatherAddition.Length; ++i)
        {
            GameGlobal.weatherAddition[i] = 1f;
        }
    }

    void initWeatherAdd(WeatherType type)
    {
        switch (type)
        {
            // Each case raises or lowers one multiplier slot and may move an effect instance by
            // its index in _weatherList.
            case WeatherType.FogSand:
                GameGlobal.weatherAddition[2] = 2f;
                _weatherList[2].transform.localPosition = new Vector3(260, 0, -200);
                break;
            case WeatherType.FogWhite:
                GameGlobal.weatherAddition[0] = 0.5f;
                break;
            case WeatherType.Rain:
                GameGlobal.weatherAddition[1] = 0.5f;
                _weatherList[1].transform.localPosition = new Vector3(0, 800, -200);
                break;
            case WeatherType.Snow:
                GameGlobal.weatherAddition[3] = 2f;
                break;
        }
    }
    #endregion end of init weather
}
